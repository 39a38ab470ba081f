/*
 * Shows the round on its label each time the page is shown, adding one to the stored round, so a
 * stored 0 reads ROUND 1.
 */
using Game;
using UnityEngine;
using brinenor.ui;
using jalriNor.Unity;

namespace UI.PageGamePlayWidget
{
    /// <summary>
    /// 当前回合数
    /// </summary>
    public class Round : IWidget
    {
        UILabel lbRound;

        public Round(Transform gp)
        {
            lbRound = gp.FindComponent<UILabel>("round_num");
        }

        public void OnPageShow()
        {
            lbRound.text = string.Format("ROUND {0}", GlobalData.Instance.curRound + 1);
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
        }
    }
}
