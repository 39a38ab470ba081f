/*
 * Shows round-win markers for each side, with three slots per side and a green marker child in
 * each slot. OnPageShow hides all slots during the tutorial and hides the third slot pair in a
 * three-round match. It then shows as many green markers as each side has points.
 */
using Game;
using UnityEngine;
using jalriNor.Unity;

namespace UI.PageGamePlayWidget
{
    public class RoundPointManager : brinenor.ui.IWidget
    {
        Transform[] gpLeft = new Transform[3];
        Transform[] gpRight = new Transform[3];

        Transform[] greenLeft = new Transform[3];
        Transform[] greenRight = new Transform[3];
        public RoundPointManager(Transform gp)
        {
            // The loop starts at 1 because child names are one-based; entry i - 1 holds the slot
            // named i.
            for (int i = 1; i <= 3; i++)
            {
                gpLeft[i - 1] = gp.Find(string.Format("round_p1/round_p1_bg{0}", i));
                gpRight[i - 1] = gp.Find(string.Format("round_p2/round_p2_bg{0}", i));
                greenLeft[i - 1] = gpLeft[i - 1].Find(string.Format("round_p1_{0}", i));
                greenRight[i - 1] = gpRight[i - 1].Find(string.Format("round_p2_{0}", i));
            }
        }

        public void OnPageShow()
        {
            // Tutorial matches show no round slots at all.
            if (!Database.BFTutorial.IsFinished)
            {
                for (int i = 0; i < gpLeft.Length; i++)
                {
                    GameObjectHelper.UIHide(gpLeft[i]);
                    GameObjectHelper.UIHide(gpRight[i]);
                }
                return;
            }

            // With totRound 3, only the first two slot pairs stay visible.
            if (GlobalData.Instance.totRound == 3)
            {
                GameObjectHelper.UIHide(gpLeft[2]);
                GameObjectHelper.UIHide(gpRight[2]);
            }
            for (int i = 0; i < 3; i++)
            {
                GameObjectHelper.UIHide(greenLeft[i]);
                GameObjectHelper.UIHide(greenRight[i]);
            }
            // A playerPoint of 2 lights the first two markers; 0 leaves all of them hidden.
            for (int i = 0; i < GlobalData.Instance.playerPoint; i++)
            {
                GameObjectHelper.UIShow(greenLeft[i]);
            }
            for (int i = 0; i < GlobalData.Instance.enemyPoint; i++)
            {
                GameObjectHelper.UIShow(greenRight[i]);
            }
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
        }
    }
}
