/*
 * Base class for dialog pages. The constructor binds the close button, found at the subclass's
 * ClosePath, to going back to the previous page. Showing or closing a dialog also shows or closes
 * the shared dialog background. When openAnimation is set, Show plays a scale tween and calls
 * OnShowAnimationFinished when the tween ends.
 */
using DG.Tweening;
using player.Util.ngui;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Unity;

namespace brinenor.ui
{
    public abstract class AbsDialogPage : AbsPage
    {
        public int dialogDepth;
        protected UIPanel uiPanel;
        protected bool openAnimation = false;

        /// <summary>
        /// 对话框：构造时绑定关闭按钮
        /// </summary>
        protected AbsDialogPage(UILife life, string prefabName)
            : base(life, PageType.Dialogue, false, prefabName)
        {
            // ClosePath is called from the base constructor, so an override must not depend on
            // fields that the subclass sets in its own constructor.
            InitButton(ClosePath(), BtnClosePage);
        }

        protected abstract string ClosePath();

        protected virtual void BtnClosePage()
        {
            PageManager.Instance.Last();
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            DialogBackground.Instance.Show();
            if (openAnimation)
            {
                GameObject.AddScaleTween(.5f, 1, 0.1f, UITweener.Style.Once, false, OnShowAnimationFinished);
            }
        }

        protected virtual void OnShowAnimationFinished()
        {

        }

        public override void Close()
        {
            base.Close();
            DialogBackground.Instance.Close();
        }
    }
}
