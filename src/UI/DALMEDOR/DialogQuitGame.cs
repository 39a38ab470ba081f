/*
 * Asks whether to leave the app, using two button groups with the same layout: one for ad-free
 * players and one otherwise, chosen on every Show. Yes flushes saved data and pending
 * notifications, then quits. No returns to the previous page, and so does a full-screen ad closing
 * while this dialog is the current page. The full-screen handler is registered on Show and cleared
 * on Close.
 */
using UnityEngine;
using jalriNor.Unity;
using brinenor.ui;
using Database;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class DialogQuitGame : AbsDialogPage
    {
        Transform gpWithAd;
        Transform gpNoAd;

        public DialogQuitGame()
            : base(UILife.Local, "quit")
        {

        }

        /// <summary>
        /// Going back from this dialog leads to the main page.
        /// </summary>
        public override AbsPage LastPage
        {
            get
            {
                return PageManager.Instance.GetPage<PageMain>();
            }
        }

        protected override void Initiate()
        {
            gpWithAd = panelTrans.Find("quit_button");
            gpNoAd = panelTrans.Find("quit2_button");

            // Both groups get the same handlers, so whichever group is visible behaves the same.
            gpWithAd.AddButtonScriptInChild("quit_button", BtnYes);
            gpNoAd.AddButtonScriptInChild("quit_button", BtnYes);
            gpWithAd.AddButtonScriptInChild("more_game_button", BtnMoreGame);
            gpNoAd.AddButtonScriptInChild("more_game_button", BtnMoreGame);

            gpWithAd.AddButtonScriptInChild("quit_redbutton", BtnNo);
            gpNoAd.AddButtonScriptInChild("quit_redbutton", BtnNo);
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            UnityHandler.Instance.onFullScreenClosed.AddWithClear(OnFullScreenClosed);
            // Both groups are hidden first, so only the one matching the ad-free flag ends up
            // visible.
            gpNoAd.UIHide();
            gpWithAd.UIHide();
            if (BFModel.IsAdFree)
            {
                gpNoAd.UIShow();
            }
            else
            {
                gpWithAd.UIShow();
            }
        }

        void OnFullScreenClosed()
        {
            // This check stops the handler from acting when another page is current instead of
            // this dialog.
            if (PageManager.Instance.CurrentPage == this)
            {
                BtnNo();
            }
        }

        public override void Close()
        {
            base.Close();
            UnityHandler.Instance.onFullScreenClosed.Clear();
        }

        void BtnNo()
        {
            PageManager.Instance.Last();
        }

        void BtnYes()
        {
            // Data is flushed before Application.Quit so it is written out before the process
            // ends.
            BFModel.flush();
            DoodlePlatform.FlushNotify();
            Application.Quit();
        }

        void BtnMoreGame()
        {
            DoodlePlatform.MoreGames();
        }

        protected override string ClosePath()
        {
            return "xxxxxx";
        }
    }
}
