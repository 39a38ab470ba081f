/*
 * Builds the top bar as a global page and opens the shop on the gold or silver tab when a currency
 * button is tapped, except while the bar's back type is the home page.
 */
using UI.DALMEDOR;

namespace brinenor.ui
{
    public partial class PageTopBar
    {
        public PageTopBar()
            : base(UILife.Global, "topbar")
        {
        }

        /// <summary>
        /// 商店的金币页
        /// </summary>
        private void BtnGold()
        {
            if (backType != BackType.HomePage)
            {
                PageManager.Instance.Show<PageInPurchase>(2);
            }
        }

        /// <summary>
        /// 商店的银币页
        /// </summary>
        private void BtnSilver()
        {
            if (backType != BackType.HomePage)
            {
                PageManager.Instance.Show<PageInPurchase>(1);
            }
        }
    }
}
