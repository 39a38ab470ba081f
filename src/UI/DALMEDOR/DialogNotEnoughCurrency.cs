/*
 * Dialog that tells the player they lack a currency. Initiate finds the icon and title, wires the
 * main button to BtnGoShop and sets fixed label text. Each Show then picks the icon sprite from
 * the currency type given as its first parameter.
 */
using UnityEngine;
using brinenor.ui;
using jalriNor.Unity.GameObjects;
using jalriNor.Unity;

namespace UI.DALMEDOR
{
    public partial class DialogNotEnoughCurrency : AbsDialogPage
    {
        UISprite currencyIcon;
        /// <summary>
        /// Kept between shows: if Show gets no parameters, the type from the previous call (or the
        /// enum default on the first call) picks the icon.
        /// </summary>
        R.CurrencyType type;
        UILabel lbTitle;

        public DialogNotEnoughCurrency()
            : base(brinenor.ui.UILife.Local, "not-enough-cash")
        {

        }

        protected override void Initiate()
        {
            currencyIcon = panelTrans.FindComponent<UISprite>("not-enough-cash_tanchuang/not-enough-cash_bucks_icon");
            lbTitle = panelTrans.FindComponent<UILabel>("not-enough-cash_tanchuang/not-enough-cashtitle");
            this.InitButton("not-enough-cash_button/not-enough-cash_normalbutton", BtnGoShop);

            panelTrans.FindComponent<UILabel>("not-enough-cash_button/information_3").text = "NOT ENOUGH CASH";
            panelTrans.FindComponent<UILabel>("not-enough-cash_button/not-enough-cash_entershop").text = "OK";         
        }

        public override void Show(params object[] parms)
        {
            Debug.Log("DialogNotEnoughCurrenyShow");
            base.Show(parms);
            if (parms.Length > 0)
            {
                // Only the first parameter is read; it is unboxed as int before the enum cast.
                type = (R.CurrencyType)(int)parms[0];
            }

            // Silver gets the coin sprite, and every other currency type falls through to the gold
            // sprite.
            if (type == R.CurrencyType.Silver)
            {
                currencyIcon.SetSpriteName("coin3");
            }
            else
            {
                currencyIcon.SetSpriteName("gold3");
            }
        }

        protected override string ClosePath()
        {
            return "not-enough-cash_tanchuang/not-enough-cashclose";
        }
    }
}
