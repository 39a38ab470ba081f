/*
 * Drives the defender side of the ground hold. StartQTE shows the group and arms two timers from
 * the configured clinch duration. While running, Update applies a hold damage to the first context
 * each time the per-hit timer fires. When the total timer ends, it reports the clinch finished on
 * the second context and hides itself through OnPageShow.
 */
using Game;
using UnityEngine;
using jalriNor.Unity;
using UI.DALMEDOR;
using Player.state;

namespace UI.PageGamePlayWidget
{
    public class GroundSkillDefenderQTE1 : brinenor.ui.IWidget
    {
        Transform gp;

        bool running = false;

        TimeAcc eachDamageAcc = new TimeAcc(1, false);

        TimeAcc duration = new TimeAcc(1, true);

        public GroundSkillDefenderQTE1(Transform gp)
        {
            this.gp = gp;
        }

        public void StartQTE()
        {
            GameObjectHelper.SetActive(gp, true);
            running = true;
            // The hit interval is the duration divided by the damage count plus 3, so 8 over 5 + 3
            // gives one hit per 1.
            eachDamageAcc.Reset(Config.Sheet.ShGlobal.G.clinch2_duration / (Config.Sheet.ShGlobal.G.clinch2_num_damage + 3));
            duration.Reset(Config.Sheet.ShGlobal.G.clinch2_duration);
        }

        public void OnPageShow()
        {
            GameObjectHelper.UIHide(gp);
            running = false;
        }

        public void OnPageClose()
        {
            running = false;
        }

        public void Update()
        {
            if (!gp.gameObject.activeSelf || !running)
            {
                return;
            }

            if (eachDamageAcc.Update())
            {
                GameContext.Instance.context1.stateSystem.SufferDamage(GroundSkillEnterA.GetHoldDamageID());
            }

            if (duration.Update())
            {
                GameContext.Instance.context2.stateSystem.OnEnterClinchFinishedNoDead();
                running = false;
                OnPageShow();
            }
        }
    }
}
