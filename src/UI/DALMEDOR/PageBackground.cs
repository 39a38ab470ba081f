/*
 * A global anchor page named page_background, served as one lazily created shared instance. It
 * sets hideAdOnClose to false and needs no setup, so Initiate is empty.
 */
using brinenor.ui;

namespace UI.DALMEDOR
{
    /// <summary>
    /// 全屏页面后面的背景图
    /// </summary>
    public class PageBackground : AbsAnchorPage
    {
        private static PageBackground mInstance;

        public static PageBackground Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new PageBackground();
                return mInstance;
            }
        }

        public PageBackground()
            : base(UILife.Global, "page_background")
        {
            hideAdOnClose = false;
        }

        protected override void Initiate()
        {
        }
    }
}
