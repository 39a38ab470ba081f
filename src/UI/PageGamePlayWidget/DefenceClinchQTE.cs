/*
 * Runs the player's escape from an opponent's clinch: a cursor slides back and forth on a bar, a
 * tap inside the hit zone succeeds, and a tap outside or running out of time fails. StartQTE sets
 * the zone, speed and limit and shows the widget; Update moves the cursor and checks the limit;
 * both outcomes go through Finish, which hides the widget before calling one callback.
 */
using System;
using UnityEngine;
using brinenor.ui;

namespace UI.PageGamePlayWidget
{
    /// <summary>
    /// 对手抱摔时玩家的QTE：游标在条上来回移动，在判定区内点击则挣脱，点错或超时则被抱住
    /// </summary>
    public class DefenceClinchQTE : IWidget
    {
        Transform gp;

        UISlider slider;

        UIStretch stretchHitZone;
        UIAnchor anchorHitZone;

        public bool isQte;

        float zoneStart;
        float zoneWidth;
        float cursorSpeed;
        float duration;
        float accTime;

        Action onFail;
        Action onSuccess;

        public DefenceClinchQTE(Transform gp)
        {
            this.gp = gp;
            slider = gp.GetComponentInChildren<UISlider>();
            stretchHitZone = gp.FindComponent<UIStretch>("struggle_line/struggle_zone");
            anchorHitZone = gp.FindComponent<UIAnchor>("struggle_line/struggle_zone");
            gp.AddButtonScriptInChild("btn_struggle", BtnStruggle);
        }

        /// <summary>
        /// zoneStart, zoneWidth 判定区；cursorSpeed 游标每秒移动的比例；duration 限时；
        /// force 玩家对抗对手的力量比，越大游标越慢；onFail 对手成功，onSuccess 玩家挣脱
        /// </summary>
        public void StartQTE(float zoneStart, float zoneWidth, float cursorSpeed, float duration, float force,
            Action onFail, Action onSuccess)
        {
            this.zoneStart = zoneStart;
            this.zoneWidth = zoneWidth;
            // A stronger force slows the cursor, and the 0.1 floor keeps a zero or negative force
            // from dividing by zero: speed 1 and force 2 give half the bar per second.
            this.cursorSpeed = cursorSpeed / Mathf.Max(force, 0.1f);
            this.duration = duration;
            this.onFail = onFail;
            this.onSuccess = onSuccess;
            accTime = 0;
            slider.value = 0;
            stretchHitZone.relativeSize.x = zoneWidth;
            // The anchor sits at the zone's centre: start 0.4 and width 0.2 put it at 0.5.
            anchorHitZone.relativeOffset.x = zoneStart + zoneWidth / 2;
            anchorHitZone.rePosition();
            isQte = true;
            GameObjectHelper.UIShow(gp);
        }

        void BtnStruggle()
        {
            if (!isQte)
            {
                return;
            }
            // Both zone edges count as hits.
            Finish(slider.value >= zoneStart && slider.value <= zoneStart + zoneWidth);
        }

        void Finish(bool success)
        {
            // End runs before the callback, so a callback that starts a new QTE is not hidden
            // again by this one.
            End();
            Action callback = success ? onSuccess : onFail;
            if (callback != null)
            {
                callback();
            }
        }

        public void End()
        {
            isQte = false;
            GameObjectHelper.UIHide(gp);
        }

        public void OnPageShow()
        {
            if (!isQte)
            {
                GameObjectHelper.UIHide(gp);
            }
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
            if (!isQte)
            {
                return;
            }
            accTime += Time.deltaTime;
            if (accTime >= duration)
            {
                Finish(false);
                return;
            }
            // PingPong bounces between 0 and 1: at speed 0.5 the cursor reaches the end after 2 s
            // and is back at 0 after 4 s.
            slider.value = Mathf.PingPong(accTime * cursorSpeed, 1f);
        }
    }
}
