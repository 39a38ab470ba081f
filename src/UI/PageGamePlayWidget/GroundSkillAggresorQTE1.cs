/*
 * Runs a tap-to-damage quick-time event. StartQte resets both sliders, shows the group, and loads
 * the time limit and tap target from the global config sheet. While running, each button tap deals
 * one hold damage to the second game context and advances the progress slider, and Update advances
 * the timer slider. The event ends through FinishQte when the tap target is reached or the timer
 * expires, whichever comes first, and then tells the stored context's state system that the clinch
 * finished.
 */
using DG.Tweening;
using Game;
using Player;
using Player.state;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Async;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.PageGamePlayWidget
{
    public class GroundSkillAggresorQTE1 : brinenor.ui.IWidget
    {

        Transform gp;

        public bool running = false;

        UISlider sliderAttackProgress;

        UISlider sliderTime;

        int damagedNum = 0;

        /// <summary>
        /// Default target only; StartQte replaces it with the configured damage count before any
        /// tap can count.
        /// </summary>
        int MaxDamageNum = 5;

        TimeAcc duration = new TimeAcc(5, true);

        PlayerContext context;


        public GroundSkillAggresorQTE1(Transform gp)
        {
            this.gp = gp;
            sliderAttackProgress = gp.FindComponent<UISlider>("slider_progress_bg");
            sliderTime = gp.FindComponent<UISlider>("slider_time_bg");

            GameObjectHelper.AddButtonScriptInChild(gp, "btn_icon", Click, GameObjectHelper.BtnType.Normal, false);
        }

        void Click()
        {
            if (!running)
            {
                return;
            }

            damagedNum++;

            GameContext.Instance.context2.stateSystem.SufferDamage(GroundSkillEnterA.GetHoldDamageID());
            // Progress is taps over target, so 3 taps of 5 gives 0.6; multiplying by 1f avoids
            // integer division.
            sliderAttackProgress.value = damagedNum * 1f / MaxDamageNum;

            if (damagedNum >= MaxDamageNum)
            {
                FinishQte();
            }
        }

        public void StartQte(PlayerContext context)
        {
            this.context = context;

            running = true;

            sliderAttackProgress.value = sliderTime.value = 0;

            GameObjectHelper.UIShow(gp);
            damagedNum = 0;
            duration.Reset(Config.Sheet.ShGlobal.G.clinch2_duration);

            MaxDamageNum = Config.Sheet.ShGlobal.G.clinch2_num_damage;
        }



        void FinishQte()
        {
            running = false;

            context.stateSystem.OnEnterClinchFinishedNoDead();
        }



        public void Close()
        {
            GameObjectHelper.UIHide(gp);

            running = false;
        }

        public void OnPageShow()
        {
            Close();
        }

        public void OnPageClose()
        {
            Close();
        }

        public void Update()
        {
            if (!running)
            {
                return;
            }
            if (duration.Update())
            {
                FinishQte();
            }
            else
            {
                sliderTime.value = duration.acc / duration.duration;
            }
        }
    }
}
