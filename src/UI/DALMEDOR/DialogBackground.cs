/*
 * A global anchor page with one UISprite mask, served as a lazily created shared instance. Show
 * dims the page to a fixed alpha, while FadeIn shows it with no parameters, tweens the mask from
 * clear to opaque regardless of time scale, and then runs the callback. Both use the mask that
 * Initiate finds under panelTrans.
 */
using System;
using brinenor.ui;
using player.Util.ngui;
using UnityEngine;

namespace UI.DALMEDOR
{
    /// <summary>
    /// 对话框后面的半透明遮罩，也是切换场景时的黑屏渐变
    /// </summary>
    public class DialogBackground : AbsAnchorPage
    {
        private const float dimAlpha = 0.6f;
        private const float fadeDuration = 0.3f;

        private static DialogBackground mInstance;

        public static DialogBackground Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new DialogBackground();
                return mInstance;
            }
        }

        private UISprite mask;

        public DialogBackground()
            : base(UILife.Global, "dialog_background")
        {
            hideAdOnClose = false;
        }

        protected override void Initiate()
        {
            mask = panelTrans.GetComponentInChildren<UISprite>();
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            // The tween is disabled first so that a fade started earlier cannot overwrite the
            // fixed alpha set next.
            var tween = mask.GetComponent<TweenAlpha>();
            if (tween != null)
                tween.enabled = false;
            mask.alpha = dimAlpha;
        }

        /// <summary>
        /// 渐变到全黑，然后调用onFinished
        /// </summary>
        public void FadeIn(Action onFinished)
        {
            base.Show();
            mask.TweenAlpha(0, 1, fadeDuration, UITweener.Style.Once, false);
            var tween = mask.GetComponent<TweenAlpha>();
            tween.ignoreTimeScale = true;
            tween.enabled = true;
            // AddWithClear replaces callbacks left by an earlier FadeIn, so only the latest
            // onFinished runs.
            EventDelegate.AddWithClear(tween.onFinished, () =>
            {
                if (onFinished != null)
                    onFinished();
            });
        }
    }
}
