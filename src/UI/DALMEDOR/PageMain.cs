/*
 * Drives the main menu: it resets the 3D stage, shows or hides badges and side offers, slides the
 * bottom menu into view, and starts two coroutines. One coroutine counts down the limited-time
 * offer every second until it closes. The other waits for the menu slide and may open the daily
 * bonus or offer dialog once. Buttons open other pages, with network checks in front of the online
 * dialogs. Close stops both coroutines and undoes the stage setup that ResetStage performed, so
 * Show and Close must stay paired.
 */
using DG.Tweening;
using jalriNor.Unity.GameObjects;
using jalriNor.Unity;
using player.Util.ngui;
using player.Util;
using TutorialData = Database.BFTutorial;
using UnityEngine;
using UIEventTrigger = UIEventListener;
using System;
using BFOneShot = Database.BFOneShot;
using Random = System.Random;

using brinenor.ui;
using yX.Async;
using brinenor.scene;
using Game;

namespace UI.DALMEDOR {
    public class PageMain : AbsFullScreenPage {
        /// <summary>
        /// Set true only when the bottom menu finishes sliding in; nothing here sets it back to
        /// false.
        /// </summary>
        public static bool canBack = false;

        public PageMain() : base(UILife.Local, true, "mainpanel") {}

        Transform redDotProfile;
        Transform redDotGym;
        Transform redDotSkill;
        Transform redDotMoreGame;
        Transform redDailyBonus;

        Transform gpLto;
        Transform gpDailyBonus;
        UILabel lbLtoTime;

        /// <summary>
        /// Null marks the main page as having no page behind it.
        /// </summary>
        public override AbsPage LastPage
        {
            get {
                return null;
            }
        }

        protected override void Initiate() {
            InitButton("main_down/main_quick_playpanel/main_quick_playbutton", BtnQuickPlay);
            InitButton("main_down/main_careerpanel/main_di", BtnCareer);
            InitButton("main_down/main_gympanel/main_di", BtnGym);
            InitButton("main_down/main_profilepanel/main_di", BtnProfile);
            InitButton("main_down/main_skillpanel/main_storebutton", BtnSkill);

            InitButton("main_daily/main_daily", BtnDailyBonus);
            
            InitButton("main_lto/main_lto_saleitem", BtnLto);
            InitButton("main_moregame/moregame", BtnMoreGame);

            gpLto = panelTrans.Find("main_lto");
            gpDailyBonus = panelTrans.Find("main_daily");
            lbLtoTime = gpLto.FindComponent<UILabel>("lb_time");
            redDotMoreGame = panelTrans.Find("main_moregame/moregame_point");
            redDailyBonus = panelTrans.Find("main_daily/main_red_cion");
            redDotProfile = panelTrans.Find("main_down/main_red_dot_profile");
            redDotGym = panelTrans.Find("main_down/main_red_dot_gym");
            redDotSkill = panelTrans.Find("main_down/main_red_dot_skill");
        }

        private void BtnMoreGame() {
            DoodlePlatform.MoreGames();
            BFOneShot.IsClickMoreGame = true;
            redDotMoreGame.UIHide();
        }

        private void BtnLto() {
            if (DoodlePlatform.IsNetworkOk()) {
                if (BFController.Instance.model.IsLtoOpen()) {
                    PageManager.Instance.Show<DialogLTO>();
                }
            } else {
                DoodlePlatform.ShowToastNetworkOffline();
            }
        }

        public void BtnDailyBonus() {
            if (DoodlePlatform.IsNetworkOk()) {
                PageManager.Instance.Show<DialogDailyBonus>();
            } else {
                DoodlePlatform.ShowToastNetworkOffline();
            }
        }

        private void BtnSkill() {
            PageManager.Instance.Show<PageSkill>();
        }

        private void BtnProfile() {
            PageManager.Instance.Show<PageProfile>();
        }

        private void BtnGym() {
            PageManager.Instance.Show<PageTrain>();
        } 

        private void BtnCareer() {
            PageManager.Instance.Show<PageCareer>();
        }

        public static void BtnQuickPlay() {
            TutorialManager.Instance.Signal("btn_quickplay");
            PageQuickPlay.SetQuickPlayRandomEnemy();
            // Overrides the enemy's skills with a fixed pair after the random enemy has been
            // chosen, so the order of these two calls matters.
            GlobalData.Instance.enemyChooseBean.skill = "clinch_1,ragepunch_1";
            PageManager.Instance.Show<PageQuickPlay>();
            // Set after Show, making this page the back target of quick play.
            PageManager.Instance.GetPage<PageQuickPlay>().LastPage = PageManager.Instance.GetPage<PageMain>();
        }

        private void PopBottomMenu() {
            UIAnchor anchor = panelTrans.FindComponent<UIAnchor>("main_down");
            // Slides the menu from 0.2 below its place up to its place over 0.5 s; the callback
            // enables back navigation, stops the anchor from re-running, and shows ads once the
            // tutorial is done.
            anchor.AnchorTween(new Vector2(0, -0.2f), new Vector2(0, 0), 0.5f, () => {
                canBack = true;
                anchor.runOnlyOnce = true;
                if (TutorialData.IsFinished) {
                    GlobalData.Instance.isShowMainAd = true;
                    DoodlePlatform.ShowAds();
                }
            }, NguiExtensions.DeActiveType.None);
        }

        public static void ResetStage() {
            // Puts both fighters back on stage: it shows the models, dresses the first context
            // from saved player data, starts both state machines and switches both AIs on. Close
            // reverses the visible part by hiding the models and showing MainPageContext.
            OutCameraManager.Instance.ResetMainPage();
            PageManager.Instance.GetPage<PageTopBar>().SetBackType(BackType.Setting);
            GameContext.Instance.context1.ShowModel();
            GameContext.Instance.context2.ShowModel();
            GameContext.Instance.context1.playerDecor.SetAll(Database.BFPlayer.ToPlayerBean());
            GameContext.Instance.context1.playerController.StartStateMachine();
            GameContext.Instance.context2.playerController.StartStateMachine();
            GameContext.Instance.AIEnemy.on = true;
            GameContext.Instance.AIPlayer.on = true;
            MainPageContext.Instance.Hide();
            yX.Cs.Singleton<global::Player.TrainPlayerContextAssemble>.Instance.OnFinished();
        }

        public override void Show(params object[] parms) {
            base.Show(parms);
            ResetStage();
            if (TutorialData.IsFinished) {
                gpDailyBonus.UIShow();
            } else {
                gpDailyBonus.UIHide();
            }
            RefreshRedDot();
            PopBottomMenu();

            // The task handles are kept so Close can stop the coroutines; without that they would
            // keep updating or popping dialogs after the page has been left.
            ltoTask = Handler.Instance.StartCoroutineWrapper(UpdateLto());
            popDialogTask = Handler.Instance.StartCoroutineWrapper(PopDialog());

            TutorialManager.Instance.TriggerTutor();
        }

        /// <summary>
        /// 限时礼包的剩余时间，每秒刷新，结束后隐藏
        /// </summary>
        System.Collections.IEnumerator UpdateLto() {
            while (BFController.Instance.model.IsLtoOpen()) {
                gpLto.UIShow();
                // Remaining time is the configured duration minus the UTC time since the offer
                // started. For example, a duration of 7200 s with 30 minutes elapsed gives
                // 01:30:00. Hours come from TotalHours, so 26 hours show as 26 rather than
                // wrapping to 02.
                TimeSpan left = TimeSpan.FromSeconds(SdConfig.Instance.shLtOffer.GetLtoBean().time)
                    - new TimeSpan(DateTime.UtcNow.Ticks - BFModel.LtoStartTimeTicks);
                lbLtoTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)left.TotalHours, left.Minutes, left.Seconds);
                yield return new WaitForSeconds(1f);
            }
            gpLto.UIHide();
        }

        /// <summary>
        /// 底部菜单弹出后：每日奖励未领取时自动弹一次，否则限时礼包每次启动弹一次
        /// </summary>
        System.Collections.IEnumerator PopDialog() {
            // Waits the same 0.5 s as the menu slide, then quits if the tutorial is unfinished or
            // if another page has come to the front meanwhile.
            yield return new WaitForSeconds(0.5f);
            if (!TutorialData.IsFinished || PageManager.Instance.CurrentPage != this) {
                yield break;
            }
            // The daily bonus takes priority when it is unclaimed, has never been shown and the
            // network is up. Otherwise the offer opens only while isOpenLto is still false, and
            // the flag is set before BtnLto so a later Show cannot open it again.
            if (BFDailyBonus.HasUnClaimed() && DialogDailyBonus.showNum == 0 && DoodlePlatform.IsNetworkOk()) {
                PageManager.Instance.Show<DialogDailyBonus>();
            } else if (!GlobalData.Instance.isOpenLto && BFController.Instance.model.IsLtoOpen()) {
                GlobalData.Instance.isOpenLto = true;
                BtnLto();
            }
        }

        public override void Close()
        {
            base.Close();
            if (ltoTask != null) {
                ltoTask.Stop();
            }

            if (popDialogTask != null) {
                popDialogTask.Stop();
            }

            // Restores the top bar's back button to the Last behaviour that ResetStage replaced
            // with Setting.
            PageManager.Instance.GetPage<PageTopBar>().SetBackType(BackType.Last);
            GameContext.Instance.HideModels();
            MainPageContext.Instance.Show();
        }

        CoroutineTask ltoTask, popDialogTask;
        
        private void RefreshRedDot() {

            // The daily bonus badge stays visible while a reward is unclaimed and the dialog has
            // been shown fewer than two times.
            if (BFDailyBonus.HasUnClaimed() && DialogDailyBonus.showNum < 2) {
                redDailyBonus.UIShow();
            } else {
                redDailyBonus.UIHide();
            }

            // Each of the profile, gym and skill badges shows only when something is available and
            // its page has not been opened yet.
            int numAffordProfile = SdConfig.Instance.shProfile.NumAffordProfileType();
            if (numAffordProfile == 0 || PageProfile.isAreadyOpen) {
                redDotProfile.UIHide();
            } else {
                redDotProfile.UIShow();
            }

            int numFreeTrain = BFController.Instance.model.bfTrain.NumFreeTrain();
            if (numFreeTrain == 0 || PageTrain.isAreadyOpen) {
                redDotGym.UIHide();
            } else {
                redDotGym.UIShow();
            }

            int numCanUpgradeSkill = SdConfig.Instance.shSkill.NumCanUpgradeSkill(); 
            if (numCanUpgradeSkill > 0 && !PageSkill.isAreadyOpen) {
                redDotSkill.UIShow();
            } else {
                redDotSkill.UIHide();
            }

            // This badge is only ever hidden here, never shown; once clicked it stays hidden.
            if (BFOneShot.IsClickMoreGame) {
                redDotMoreGame.UIHide();
            }
        }

    }
}
