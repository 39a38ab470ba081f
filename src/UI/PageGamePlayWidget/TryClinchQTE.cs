/*
 * Runs the timing QTE for a clinch attempt, in which a cursor slider sweeps from 0 to 1 over the
 * configured throw cursor time and the player taps to stop it. StartQTE sizes a hit zone from the
 * strength gap and a perfect zone inside it from the speed gap, both centred on 0.5, and marks the
 * game as in a QTE. FinishedQTE runs on a tap or a timeout, cancels the sweep and hides the group.
 * It then reports a takedown with a perfect flag, or a failed clinch; a miss during the tutorial
 * restarts the QTE instead.
 */
using Game;
using UnityEngine;
using Util;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.PageGamePlayWidget
{
    class TryClinchQTE : brinenor.ui.IWidget
    {
        Transform gp;

        UISlider slider;

        UIStretch stretchHitZone;
        UIStretch stretchPerfect;

        float hitZoneRatio;
        float hitPerfectRatio;

        ITimeEvent timeEvent;
        UIButton btnQTE;

        float duration;

        bool isQte;

        public TryClinchQTE(Transform gp)
        {
            this.gp = gp;
            slider = gp.GetComponentInChildren<UISlider>();
            stretchHitZone = gp.FindComponent<UIStretch>("gameplay_line/gameplay_progress_yellow");
            stretchPerfect = gp.FindComponent<UIStretch>("gameplay_line/gameplay_progress_red");
            btnQTE = GameObjectHelper.AddButtonScriptInChild(gp, "gameplay_button/gameplay_skill_1", () =>
            {
                FinishedQTE();
            });
            duration = Config.Sheet.ShGlobal.G.throw_cursor_time;
        }

        public void StartQTE()
        {
            isQte = true;
            slider.value = 0;
            GameObjectHelper.UIShow(gp);
            GameContext.Instance.isQTE = true;
            SetHitZone();

            // accTime is the time since scheduling; reaching the duration pins the slider to 1 and
            // finishes as a timeout.
            timeEvent = TimeHandler.Instance.Default.ScheduleOnFrameUpdate((float accTime) =>
            {
                if (accTime >= duration)
                {
                    slider.value = 1f;
                    FinishedQTE();
                }

                slider.value = accTime / duration;
            });
        }

        void SetHitZone()
        {
            PlayerBean player = GameContext.Instance.context1.playerBean;
            PlayerBean enemy = GameContext.Instance.context2.playerBean;

            Vector2 throwRange = Config.AnimConfig.ShInterval.G.GetRange("throw_per");
            Vector2 perfectRange = Config.AnimConfig.ShInterval.G.GetRange("perfect_per");

            // Zone width starts at 0.2 and grows by a fifth of the relative strength gap, clamped
            // to the configured range; strengths 60 against 50 give 0.2 + 0.04 = 0.24.
            hitZoneRatio = Mathf.Clamp(0.2f + (player.strength - enemy.strength) * 1f / enemy.strength / 5, throwRange.x, throwRange.y);
            // The perfect ratio starts at 0.15 and is a fraction of the hit zone, not a slider
            // width.
            hitPerfectRatio = Mathf.Clamp(0.15f + (player.speed - enemy.speed) / enemy.speed / 5, perfectRange.x, perfectRange.y);
            stretchHitZone.runOnlyOnce = false;
            stretchHitZone.enabled = true;
            stretchHitZone.relativeSize.x = hitZoneRatio;

            stretchPerfect.runOnlyOnce = false;
            stretchPerfect.enabled = true;
            // The perfect bar's width is the product, so 0.24 times 0.15 gives 0.036.
            stretchPerfect.relativeSize.x = hitZoneRatio * hitPerfectRatio;
        }

        void FinishedQTE()
        {
            isQte = false;
            GameContext.Instance.isQTE = false;
            timeEvent.Cancel();
            btnQTE.enabled = false;

            GameObjectHelper.SetActive(gp, false, () =>
            {
                btnQTE.enabled = true;
            });
            
            btnQTE.enabled = true;

            if (IsClinchQTESuccess(slider.value, hitZoneRatio))
            {
                GameContext.Instance.context1.stateSystem.OnClinchTakeDown(IsPerfect(slider.value));
            }
            else
            {
                if (!Database.BFTutorial.IsFinished)
                {
                    StartQTE();
                    return;
                }
                GameContext.Instance.context1.stateSystem.OnClinchFaild(true);
            }
        }

        public bool IsPerfect(float value)
        {
            float hitZoneRatioReal = hitPerfectRatio * hitZoneRatio;
                       return IsClinchQTESuccess(value, hitZoneRatioReal);
        }

        public bool IsClinchQTESuccess(float value, float hitZoneRatio)
        {
            // The zone is centred on 0.5, so a width of 0.24 accepts values from 0.38 to 0.62
            // inclusive.
            return value >= 0.5f - hitZoneRatio / 2 && value <= 0.5f + hitZoneRatio / 2f;
        }

        public void HideFade()
        {
        }

         public void Hide()
        {
            gp.gameObject.SetActiveRecursively(false);
        }

        public void OnPageShow()
        {
            if (!isQte)
            {
                Hide();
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
