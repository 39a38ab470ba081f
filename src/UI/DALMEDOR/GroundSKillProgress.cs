/*
 * Tap-driven hold bar. Start resets the count, shows the group and schedules End after
 * holding_time. While running, each tap fills the slider and applies the hold damage to context2's
 * state system. End runs when the taps reach holding_num or when the timer fires, whichever comes
 * first. It notifies context1's state system and hides the group.
 */
using brinenor.ui;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using Util;

namespace UI.DALMEDOR
{
    /// <summary>
    /// 擒拿动画之前的擒拿进度条
    /// </summary>
    public class GroundSKillProgress : IWidget
    {
        private Transform gp;
        private UISlider slider;
        private int harmCount;
        private bool begin;
        /// <summary>
        /// Pending timeout from Start. It is cancelled on restart, on End and on page close, so an
        /// old timer cannot end a later run.
        /// </summary>
        private ITimeEvent timeEvent;

        public GroundSKillProgress(Transform gp)
        {
            this.gp = gp;
            slider = gp.FindComponent<UISlider>("slider_bg");
            GameObjectHelper.AddButtonScriptInChild(gp, "btn", BtnClick, GameObjectHelper.BtnType.Normal, false);
        }


        public void OnPageShow()
        {
            GameObjectHelper.UIHide(gp);
        }

        public void OnPageClose()
        {
            GameObjectHelper.UIHide(gp);
            if (timeEvent != null)
            {
                timeEvent.Cancel();
            }
        }

        public void Update()
        {
        }


        private void BtnClick()
        {
            if (!begin)
            {
                return;
            }
            harmCount++;
            // Fraction of taps done: with holding_num 5, the third tap sets 3/5 = 0.6. The 1f
            // avoids integer division, which would give 0.
            slider.value = harmCount*1f/(Config.Sheet.ShGlobal.G.holding_num);
            Game.GameContext.Instance.context2.stateSystem.SufferDamage(
                Player.state.GroundSkillEnterA.GetHoldDamageID());
            if (harmCount >= (Config.Sheet.ShGlobal.G.holding_num))
            {
                End();
            }
        }

        private void End()
        {
            // The timer and the final tap can both reach End, and this guard lets only the first
            // one notify the state system.
            if (!begin)
            {
                return;
            }
            begin = false;
            Game.GameContext.Instance.context1.stateSystem.OnEnterClinchFinishedNoDead();
            if (timeEvent != null)
            {
                timeEvent.Cancel();
            }
            OnPageClose();
        }

        public void Start()
        {
            begin = true;
            GameObjectHelper.UIShow(gp);
            slider.value = 0;
            harmCount = 0;
            if (timeEvent != null)
            {
                timeEvent.Cancel();
            }
            // When holding_time elapses, End closes the bar even if too few taps were made.
            timeEvent = TimeHandler.Instance.Default.ScheduleDelay(Config.Sheet.ShGlobal.G.holding_time, End);
        }
    }
}
