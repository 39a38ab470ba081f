/*
 * Opens the shop's purchase page on the tab for the currency this dialog lacks: silver gives tab
 * 1, anything else tab 2.
 */
using brinenor.ui;
using jalriNor.Unity;

namespace UI.DALMEDOR
{
    public partial class DialogNotEnoughCurrency
    {
        /// <summary>
        /// 去商店：打开缺少的货币那一页（1银币，2金币）
        /// </summary>
        void BtnGoShop()
        {
            PageManager.Instance.Show<PageInPurchase>(type == R.CurrencyType.Silver ? 1 : 2);
        }
    }
}
