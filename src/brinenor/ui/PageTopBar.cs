/*
 * Top bar page that shows silver and gold, the player's name and flag, an achievement red dot,
 * energy and a back button whose role changes. Show reads an optional BackType and, for HomePage,
 * an optional bool that switches the back icon on or off. SetBackType then picks the icon and
 * applies it to every state of the button. BtnBack chooses its action by scene and back type.
 * Refresh updates the shown values only while the page is visible. A nested widget keeps the
 * energy count and a countdown popup that a one-second timer updates.
 */
using Database;
using player.Util;
using player.Util.ngui;
using brinenor.scene;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace brinenor.ui
{
    internal class CfgTopBar
    {
        public const string btnBackPath = "main_topbar_backpanel/main_topbar_backbutton";
    }

    public partial class PageTopBar : AbsAnchorPage
    {
        private UILabel lbSilverNum;
        private UILabel lbGoldNum;
        private UILabel lbFps;
        private Transform achieveReddot;
        private PlayerInfomation playerInfomation;
        private EnergyManager energyManager;
        private UISprite iconBackOrSetting;
        private UIButton btnBack;
        private Transform gpAchivement;
        /// <summary>
        /// This flag is static, so all top bars share it. Show sets it back to true, and the Last
        /// and HomePage back actions do nothing while it is false.
        /// </summary>
        public static bool canPress = true;
        private BackType backType;

        protected override void Initiate()
        {
            // The back and achievement buttons are created without clearColor, while the gold and
            // silver buttons pass true.
            btnBack = InitButton(CfgTopBar.btnBackPath, BtnBack, GameObjectHelper.BtnType.Normal, false);
            lbFps = panelTrans.FindComponent<UILabel>("lb_fps");
            InitButton(CfgPageTopBar.btnAchievementPath, BtnAchivement, GameObjectHelper.BtnType.Normal, false);
            InitButton(CfgPageTopBar.btnGoldPath, BtnGold, GameObjectHelper.BtnType.Normal, true);
            InitButton(CfgPageTopBar.btnSilverPath, BtnSilver, GameObjectHelper.BtnType.Normal, true);
            // The back icon sprite sits on the same path as the back button and is swapped by
            // SetBackType.
            iconBackOrSetting = CfgTopBar.btnBackPath.FindComponent<UISprite>(panelTrans);
            playerInfomation = new PlayerInfomation(panelTrans.Find(CfgPageTopBar.gpPlayerInfomationPath));
            lbSilverNum = CfgPageTopBar.lbSilverNumPath.FindComponent<UILabel>(panelTrans);
            lbGoldNum = CfgPageTopBar.lbGoldNumPath.FindComponent<UILabel>(panelTrans);
            achieveReddot = panelTrans.Find("main_achievement/main_red_cion");//实现未显示红点
            // The widget is kept so that Refresh can update the energy text.
            energyManager = RegisterWidget(new EnergyManager(panelTrans, this));
            gpAchivement = panelTrans.Find(CfgPageTopBar.btnAchievementPath);
        }

        private void BtnAchivement()
        {
            // The button does nothing in HomePage mode, where SetWinLoseMode has hidden the
            // achievement group.
            if (backType != BackType.HomePage)
            {
                PageManager.Instance.Show<PageAchivement>();
                achieveReddot.UIHide();
            }
        }

        /// <summary>
        /// Finds the path under the panel and attaches a button script to it. The path must exist
        /// under panelTrans, or trans is null.
        /// </summary>
        private UIButton InitButton(string path, EventDelegate.Callback callback, GameObjectHelper.BtnType type = GameObjectHelper.BtnType.Normal, bool clearColor = false)
        {
            Transform trans = this.panelTrans.Find(path);
            return trans.gameObject.AddButtonScript(callback, type, clearColor);
        }

        void BtnBack()
        {
            // In the playing scene the back button opens the win/lose page whatever the back type
            // is.
            if (SceneSwitcher.Instance.IsPlayingScene)
            {
                PageManager.Instance.Show<PageWinLose>();
                this.Refresh();
                return;
            }
            else
            {
                switch (this.backType)
                {
                    case BackType.Setting:
                        {
                            PageManager.Instance.Show<DialogSetting>();
                            break;
                        }
                    case BackType.Last:
                        {
                            if (canPress)
                            {
                                PageManager.Instance.Last();
                            }
                            break;
                        }
                    case BackType.HomePage:
                        {
                            if (canPress)
                            {
                                // From quick play, it records quick play as the return mode before
                                // going to the main scene. Otherwise it returns to main only while
                                // the ladder page is the current page, and does nothing on any
                                // other page.
                                if (BFTemp.IsQuickPlay)
                                {
                                    BFTemp.BackFromGame = BFTemp.BackFromGameMode.QuickPlay;
                                    SceneSwitcher.Instance.EnterScene(SceneName.Main);
                                }
                                else if (PageManager.Instance.CurrentPage == PageManager.Instance.GetPage<PageLadder>())
                                {
                                    SceneSwitcher.Instance.EnterScene(SceneName.Main);
                                }
                            }
                            break;
                        }
                }
            }
            // Refreshes after the action, which has no effect if the page is no longer shown.
            this.Refresh();
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            canPress = true;
            this.Refresh();
            // With debugFPS set, the FPS monitor writes into this label. Otherwise the label is
            // hidden.
            if (Release.debugFPS)
            {
                FpsMonitor.Instance.label = this.lbFps;
            }
            else
            {
                lbFps.transform.UIHide();
            }
            // The back type falls back to Last on every Show unless the first parameter is a
            // BackType. Example: Show(BackType.HomePage, false) hides the player info and the
            // achievement group, turns the back icon off and sets the home sprite.
            this.backType = BackType.Last;
            if (parms.Length > 0 && parms[0] is BackType)
            {
                this.backType = (BackType)parms[0];
                switch(this.backType)
                {
                    case BackType.HomePage:
                        SetWinLoseMode();
                        if (parms.Length > 1 && parms[1] is bool)
                        {
                            bool isSetting = (bool)parms[1];
                            iconBackOrSetting.gameObject.SetActive(isSetting);
                        }
                        break;
                }
            }
            SetBackType(this.backType);
        }

        void SetWinLoseMode()
        {
            playerInfomation.Hide();
            gpAchivement.UIHide();
        }

        public void SetBackType(BackType type)
        {
            this.backType = type;
            switch (type)
            {
                case BackType.Last:
                    iconBackOrSetting.spriteName = "topbar_backbutton";
                    break;
                case BackType.Setting:
                    iconBackOrSetting.spriteName = "start_setting";
                    break;
                case BackType.HomePage:
                    iconBackOrSetting.spriteName = "topbar_homebutton";
                    break;
            }
            // Copies the chosen sprite into every button state, so hovering or pressing shows the
            // same icon.
            btnBack.normalSprite = btnBack.disabledSprite = btnBack.hoverSprite = btnBack.pressedSprite
                = iconBackOrSetting.spriteName;
        }

        public void Popup() {
            UIAnchor anchor = this.panelTrans.GetComponent<UIAnchor>();
            anchor.AnchorTween(new Vector2(0.5f, 0.67f), new Vector2(0.5f, 0.5f), 0.5f, null);
        }

        public void Refresh()
        {
            if (!IsShow)
            {
                return;
            }
            lbSilverNum.text = BFWealth.Silver + "";
            lbGoldNum.text = BFWealth.Gold + "";
            // The red dot shows only while an achievement can be claimed and the achievement page
            // has not been shown yet.
            if (BFAchievement.HasClaimableAchivement() && !PageAchivement.isAreadyShow)
            {
                achieveReddot.UIShow();
            }
            else
            {
                achieveReddot.UIHide();
            }
            playerInfomation.Refresh();
            energyManager.Refresh();
        }

        /// <summary>
        /// Keeps the energy label and a countdown popup for the next energy recovery. Tapping the
        /// energy bar opens the refill dialog. While the page is shown, a timer updates the popup
        /// once per second.
        /// </summary>
        private class EnergyManager : IWidget
        {
            private UILabel lbEnergy;
            private Transform gpPop;
            private UILabel lbPopTime;
            private PageTopBar curPage;
            private Util.ITimeEvent updateRemainTime;

            public EnergyManager(Transform panel, PageTopBar page)
            {
                curPage = page;
                lbEnergy = panel.FindComponent<UILabel>("main_stbar/main_st_num");
                gpPop = panel.Find("main_time");
                lbPopTime = gpPop.FindComponent<UILabel>("lb_time");
                panel.AddButtonScriptInChild("main_stbar",BtnRefillEnergy,clearColor:true);
            }

            /// <summary>
            /// The popup shows only when energy is not full, at most 60 s remain and the page is
            /// shown. Example: 75 s hides it, 45 s shows 00:45 and 60 s shows 01:00.
            /// </summary>
            void UpdatePopTime()
            {
                if (BFController.Instance.model.EnergyManager.IsFull())
                {
                    gpPop.UIHide();
                }
                else
                {
                    int remainSec = BFController.Instance.model.EnergyManager.RemainRecoveryTimeSec();
                    if (remainSec > 60 || !curPage.IsShow)
                    {
                        gpPop.UIHide();
                    }
                    else
                    {
                        gpPop.UIShow();
                        lbPopTime.text =
                            string.Format("{0:D2}:{1:D2}", remainSec / 60, remainSec % 60);
                    }
                }
            }

            void BtnRefillEnergy()
            {
                // The refill dialog does not open in HomePage mode or when energy is already full.
                if (curPage.backType != BackType.HomePage)
                {
                    if (!BFController.Instance.model.EnergyManager.IsFull())
                    {
                        PageManager.Instance.Show<DialogRefillEnergy>();
                    }
                }
            }

            #region IWidget Members

            /// <summary>
            /// Hides the popup and cancels any earlier timer before scheduling a new 1 s timer, so
            /// repeated shows do not stack timers.
            /// </summary>
            public void OnPageShow()
            {
                gpPop.UIHide();
                if (updateRemainTime != null)
                {
                    updateRemainTime.Cancel();
                }
                updateRemainTime = Util.TimeHandler.Instance.Call<PageTopBar>().Schedule(1f, -1, (time, totTime) =>
                {
                    UpdatePopTime();
                }
                               );
            }

            /// <summary>
            /// Cancels the timer and runs one last update of the popup.
            /// </summary>
            public void OnPageClose()
            {
                if (updateRemainTime != null)
                {
                    updateRemainTime.Cancel();
                }
                UpdatePopTime();
            }

            public void Update()
            {
            }
            #endregion IWidget Members

            public void Refresh()
            {
                // Shows energy as current/max, for example 3/5.
                lbEnergy.text = string.Format("{0}/{1}", BFController.Instance.model.Energy,
                                              BFController.Instance.model.EnergyManager.MaxNum);
            }
        }

        /// <summary>
        /// Wraps the player info group. The group's own sprite shows the country flag, and clicking
        /// the group opens the info dialog. Refresh sets the name, the flag sprite and every button
        /// sprite from the player's country.
        /// </summary>
        private class PlayerInfomation
        {
            UILabel lbName;
            UISprite iconFlag;
            Transform gp;
            UIButton button;

            public PlayerInfomation(Transform gp)
            {
                this.gp = gp;
                lbName = gp.FindComponent<UILabel>("main_name");
                iconFlag = gp.GetComponent<UISprite>();
                button = gp.gameObject.AddButtonScript(() =>
               {
                   PageManager.Instance.Show<DialogInfo>();
               }
                    );
            }
            public void Hide()
            {
                gp.UIHide();
            }
            public void Refresh()
            {
                lbName.text = BFPlayer.playerName;
                iconFlag.SetSpriteName(BFPlayer.country);
                button.SetAllSprite(BFPlayer.country);
            }
        }
    }
}
