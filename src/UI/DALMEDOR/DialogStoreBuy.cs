/*
 * Confirms a store purchase. Show takes a currency type, an amount and a callback, drawing the
 * bucks icon for type 1 and the gems icon otherwise. The buy button runs the callback.
 */
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class DialogStoreBuy : brinenor.ui.AbsDialogPage
    {

        UISprite iconCurrency;
        UILabel lbNum;

        brinenor.ui.PageManager.CallbackWrapper callback;

        public DialogStoreBuy()
            : base(brinenor.ui.UILife.Local, "store_buy")
        {
        }

        protected override string ClosePath()
        {
            return "store_buy_tanchuang/store_buy_close";
        }

        protected override void Initiate()
        {
            iconCurrency = panelTrans.FindComponent<UISprite>("store_buy_tanchuang/store_buy_bucks_icon");
            lbNum = panelTrans.FindComponent<UILabel>("store_buy_tanchuang/lb_num");

            panelTrans.AddButtonScriptInChild("store_buy_button/store_buy_redbutton", BtnBuy);
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            // Parameters are positional: an int, an int and a CallbackWrapper, in that order;
            // otherwise the casts fail.
            int currencyType = (int)parms[0];
            int num = (int)parms[1];

            if (currencyType == 1)
            {
                iconCurrency.spriteName = "bucks_icon";
            }
            else
            {
                iconCurrency.spriteName = "gems_icon";
            }

            lbNum.text = num.ToString();

            callback = (brinenor.ui.PageManager.CallbackWrapper)parms[2];
        }

        void BtnBuy()
        {
            // Leaving the page first means the callback runs after this dialog has closed.
            brinenor.ui.PageManager.Instance.Last();
            callback.Exceute();
        }
    }
}
