/*
 * Shows a fill bar for whichever side is building submission energy and triggers the ground skill
 * when it fills. ShowSubmissionEnergy picks the player or enemy group by context.isPlayer and
 * seeds its slider from an energy value out of 100. AddEnergy then adds to that slider only while
 * its group is visible. When a slider reaches 1, it picks a random ground-skill variant, sends the
 * GroundSkill input to the matching game context, and hides and zeroes both bars through
 * OnPageShow.
 */
using Game;
using UnityEngine;
using jalriNor.Unity;

namespace UI.PageGamePlayWidget
{
    public class GroundSkillEnergy : brinenor.ui.IWidget
    {
        Transform gpPlayer;
        Transform gpEnemy;

        UISlider sliderPlayer;
        UISlider sliderEnemy;

        public GroundSkillEnergy(Transform gpPlayer, Transform gpEnemy)
        {
            this.gpPlayer = gpPlayer;
            this.gpEnemy = gpEnemy;
            sliderPlayer = gpPlayer.GetComponentInChildren<UISlider>();
            sliderEnemy = gpEnemy.GetComponentInChildren<UISlider>();
            sliderPlayer.value = 0;
            sliderEnemy.value = 0;
        }

        public void ShowSubmissionEnergy(Player.PlayerContext context, int initEnergy = 0)
        {

            sliderPlayer.value = 0;
            sliderEnemy.value = 0;

            if (context.isPlayer)
            {
                GameObjectHelper.UIShow(gpPlayer);
                // Energy is on a 0 to 100 scale, so 40 gives a slider value of 0.4; one frame
                // later the value is nudged up by 0.01.
                sliderPlayer.value = initEnergy * 1f / 100;
                Handler.Instance.ExecNextFrame(() =>
                {
                    sliderPlayer.value += 0.01f;
                });
            }
            else
            {
                GameObjectHelper.UIShow(gpEnemy);
                sliderEnemy.value = initEnergy * 1f / 100;
                Handler.Instance.ExecNextFrame(() =>
                {
                    sliderEnemy.value += 0.01f;
                });
            }
        }

        public void AddEnergy(Player.PlayerContext context, float val)
        {
            if (context.isPlayer)
            {
                // A hidden bar ignores energy, so gains that arrive before ShowSubmissionEnergy,
                // or after the bar has filled and hidden, are dropped.
                if (!gpPlayer.gameObject.activeSelf)
                {
                    return;
                }
                sliderPlayer.value += val;
                if (sliderPlayer.value >= 1f)
                {
                    SetGroundSkillAnimation();
                    GameContext.Instance.context1.playerController.Input(player.InputSignal.GroundSkill);
                    OnPageShow();
                }
            }
            else
            {
                if (!gpEnemy.gameObject.activeSelf)
                {
                    return;
                }
                sliderEnemy.value += val;
                if (sliderEnemy.value >= 1f)
                {
                    SetGroundSkillAnimation();
                    GameContext.Instance.context2.playerController.Input(player.InputSignal.GroundSkill);
                    OnPageShow();
                }
            }
        }

        static void SetGroundSkillAnimation()
        {
            // Range with int arguments excludes the upper bound, so idx is 0, 1 or 2; it is stored
            // on the game context and mapped to suffix 1, 2 or 3.
            int idx = UnityEngine.Random.Range(0, 3);

            GameContext.Instance.groundSkillIdx = idx;

            if (idx == 0)
            {
                Player.state.GroundSkillEnterA.suffix = "1";
            }
            else if (idx == 1)
            {
                Player.state.GroundSkillEnterA.suffix = "2";
            }
            else
            {
                Player.state.GroundSkillEnterA.suffix = "3";
            }
        }

        public void OnPageShow()
        {
            GameObjectHelper.UIHide(gpPlayer);
            GameObjectHelper.UIHide(gpEnemy);
            sliderPlayer.value = 0;
            sliderEnemy.value = 0;
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
        }
    }
}
