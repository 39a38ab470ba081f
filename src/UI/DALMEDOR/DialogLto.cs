/*
 * Shows a limited-time offer whose contents come from the offer sheet. Initiate fills the icons,
 * stat bonuses and currency counts once. Show starts a one-second timer that redraws the countdown
 * and hooks the purchase-success callback, which Close unhooks, so purchase results reach this
 * dialog only while it is open. The buy button requests purchase id 12. When the callback reports
 * that id, the offer is granted, a gold effect plays and the previous page returns. The countdown
 * is measured from start ticks stored in BFModel plus the configured duration.
 */
using System;
using UnityEngine;
using brinenor.ui;
using Config;
using Util;
using jalriNor.Unity.GameObjects;
using Database;
using jalriNor.Unity;
using Config.Sheet;
using yX.Cs;

namespace UI.DALMEDOR
{
    public class DialogLTO : AbsDialogPage
    {
        /// <summary>
        /// Product id for the purchase request and the id OnPurchaseSuccess matches against; both
        /// must agree, or a finished purchase is ignored.
        /// </summary>
        private const int LTO_ID = 12;

        private UILabel lbTimeLeft;

        private UISprite iconGlove;
        private UISprite iconTrunk;

        private UILabel lbNumGold;
        private UILabel lbNumSilver;

        private UILabel lbAtk;
        private UILabel lbHealth;

        public DialogLTO()
            : base(UILife.Local, "exlusove_starter_pack")
        {
        }

        protected override string ClosePath()
        {
            return "exlusove_starter_pack_tanchuang/exlusove_starter_pack_close";
        }

        protected override void Initiate()
        {
            lbTimeLeft = panelTrans.FindComponent<UILabel>("exlusove_starter_pack_tanchuang/exlusove_starter_pack_timeleft");
            iconGlove = panelTrans.FindComponent<UISprite>("exlusove_starter_pack_tanchuang/exlusove_starter_pack_glove");
            iconTrunk = panelTrans.FindComponent<UISprite>("exlusove_starter_pack_tanchuang/exlusove_starter_pack_Trunks");

            lbNumSilver = panelTrans.FindComponent<UILabel>("exlusove_starter_pack_tanchuang/exlusove_starter_pack_X999");
            lbNumGold = panelTrans.FindComponent<UILabel>("exlusove_starter_pack_tanchuang/exlusove_starter_pack_X99");

            lbAtk = panelTrans.FindComponent<UILabel>("exlusove_starter_pack_tanchuang/exlusove_starter_pack_atk+65");
            lbHealth = panelTrans.FindComponent<UILabel>("exlusove_starter_pack_tanchuang/exlusove_starter_pack_def+65");

            InitButton("exlusove_starter_pack_tanchuang/exlusove_starter_pack_button", BtnGetItNow);

            // item1 supplies the glove icon and its power bonus; item2 supplies the trunks icon
            // and its health bonus.
            LTOfferBean lto = SdConfig.Instance.shLtOffer.GetLtoBean();

            ProfileBean profileGlove = SdConfig.Instance.shProfile.GetBean(lto.item1);
            ProfileBean profileTrunks = SdConfig.Instance.shProfile.GetBean(lto.item2);

            // Item ids are trimmed before use as sprite names, so surrounding whitespace in the
            // sheet values is not part of the name.
            iconGlove.SetSpriteName(lto.item1.Trim());
            iconTrunk.SetSpriteName(lto.item2.Trim(), true);

            lbAtk.text = string.Format("STRENGTH +{0}", profileGlove.power);
            lbHealth.text = string.Format("HEALTH +{0}", profileTrunks.health);

            lbNumGold.text = string.Format("X{0}", lto.gold);
            lbNumSilver.text = string.Format("X{0}", lto.silver);
        }

        public override void Show(params object[] parms)
        {

			base.Show(parms);

            Debug.Log("sss");

            UpdateTimeLeft();
            // The direct call just above fills the label at once instead of waiting a second for
            // the first tick.
            TimeHandler.Instance.Call<DialogLTO>().Schedule(1f, -1, (time, totTime) => UpdateTimeLeft());

            Singleton<FlurryLogger>.Instance.LimitedOffer_Open();

            // Assigning, rather than adding, replaces any earlier handler; Close sets it back to
            // null.
            UnityHandler.Instance.onPurchaseSuccess = OnPurchaseSuccess;
        }

        public override void Close()
        {
            base.Close();

            UnityHandler.Instance.onPurchaseSuccess = null;
        }

        void BtnGetItNow()
        {
            DoodlePlatform.Purchase(LTO_ID);
        }

        void OnPurchaseSuccess(int id)
        {
            if (id == LTO_ID)
            {
                AddLto();
                PageManager.Instance.GetPage<PageEffect>().coinEffect.Gold();

                PageManager.Instance.Last();

            }
        }

        /// <summary>
        /// Static, so the grant can run without this dialog. Charge events are sent only when
        /// purchasing is switched on, but BuyLto runs either way.
        /// </summary>
        public static void AddLto()
        {
            if (DoodlePlatform.IsPurchaseOn())
            {
                BFModel.FlurryFirstDollarConsume("LTO", "4.99");
                Singleton<FlurryLogger>.Instance.Charge("LTO", "4.99");
            }
            BFController.Instance.model.BuyLto();
        }

        void UpdateTimeLeft()
        {
            // Start ticks of zero or less mean no offer timer has begun, so the label keeps its
            // current text.
            long ticks = BFModel.LtoStartTimeTicks;
            if (ticks <= 0)
            {
                return;
            }

            var timeSpan = GetTimeSpanOfLto();
            // Once the remaining time reaches zero, the dialog steps back a page. Example: a time
            // of 86400 seconds with 3600 elapsed leaves 82800, shown as 23H 00M 00S. Hours come
            // from TotalHours, so spans longer than a day keep counting hours instead of wrapping
            // at 24.
            if ((int)timeSpan.TotalSeconds <= 0)
            {
                PageManager.Instance.Last();
                return;
            }

            try
            {
                lbTimeLeft.text = string.Format("TIME LEFT:  [ff0033]{0:D2}H {1:D2}M {2:D2}S[-]",
                    (int)timeSpan.TotalHours,
                    timeSpan.Minutes,
                    timeSpan.Seconds);
            }
            catch (Exception)
            {
            }
        }

        TimeSpan GetTimeSpanOfLto()
        {
            int time = SdConfig.Instance.shLtOffer.GetLtoBean().time;
            // Remaining ticks are the duration in ticks minus the UTC ticks elapsed since the
            // start. The result goes negative after expiry, which UpdateTimeLeft treats as the
            // end.
            long left = (long)(time * TimeSpan.TicksPerSecond) - (DateTime.UtcNow.Ticks - BFModel.LtoStartTimeTicks);
            return new TimeSpan(left);
        }
    }
}
