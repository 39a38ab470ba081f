/*
 * Builds a full-screen training page with three daily training entries and four attribute upgrade
 * rows. TrainsManager ticks once a second: it lets BFTrain update its recovery data, then redraws
 * each TrainEntrance. Each entry shows either its remaining free uses or a countdown with a paid
 * option. Each Attribute row is built from delegates that read one stat's value, level, cost and
 * currency from BFPlayer, BFTrain and the attribute config, so one class serves strength, speed,
 * stamina and health. An upgrade charges silver or gold depending on the icon name, applies the
 * upgrade, pops an effect text and redraws the row.
 */
using System;
using UnityEngine;
using Util;
using brinenor.ui;
using jalriNor.Unity.GameObjects;
using jalriNor.Unity;
using UI;
using Game;
using Database;
using jalriNor.Cs;
using Config.JsonConfig;
using Config.Sheet;

namespace UI.DALMEDOR
{
    /// <summary>
    /// Showing this page resumes the game loop and puts the player model in training display;
    /// closing it deactivates the model's cameras.
    /// </summary>
    public class PageTrain : AbsFullScreenPage
    {

        public PageTrain()
            : base(UILife.Local, true, "gyplaypanel")
        {

        }

        /// <summary>
        /// Set on every show; this class never resets it.
        /// </summary>
        public static bool isAreadyOpen = false;

        /// <summary>
        /// Back navigation is fixed to PageMain regardless of how this page was reached.
        /// </summary>
        public override AbsPage LastPage
        {
            get { return PageManager.Instance.GetPage<PageMain>(); }

        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            isAreadyOpen = true;


            PageBackground.Instance.Show();
            // The training display is built from BFPlayer.ToPlayerBean().
            MainPageContext.Instance.uiPlayerModel.ShowTrain(BFPlayer.ToPlayerBean());
           

            GameLoop.Instance.Resume();

        }

        public override void Close()
        {
            base.Close();
            PageBackground.Instance.Close();
            MainPageContext.Instance.uiPlayerModel.DeactiveCameras();
        }

        protected override void Initiate()
        {
            // TrainsManager receives the whole panel because its entries sit under
            // gyplay_dailytraining, while AttributeManager receives only the detail group.
            RegisterWidget<TrainsManager>(new TrainsManager(panelTrans));
            RegisterWidget<AttributeManager>(new AttributeManager(panelTrans.Find("gyplay_detail")));
        }

        public class TrainsManager : IWidget
        {

            /// <summary>
            /// Entry i maps to trains[i] in BFTrain and to the child gyplay_training(i + 1).
            /// </summary>
            TrainEntrance[] entrances = new TrainEntrance[3];
            ITimeEvent updateEvent;

            public TrainsManager(Transform panel)
            {
                for (int i = 0; i < entrances.Length; i++)
                {
                    entrances[i] = new TrainEntrance(panel.Find(string.Format("gyplay_dailytraining/gyplay_training{0}", i + 1)), i);
                }
            }

            public void OnPageShow()
            {
                // Calling OnPageClose first cancels any tick left from an earlier show, so only
                // one runs.
                OnPageClose();

                updateEvent = TimeHandler.Instance.Default.Schedule(1, -1, (time, totTime) => { Refresh(); });
                Refresh();
            }

            /// <summary>
            /// BFTrain.Update runs before the entries read trains[], so counts and timers are
            /// current when drawn.
            /// </summary>
            void Refresh()
            {
                Singleton<BFTrain>.Instance.Update();

                for (int i = 0; i < entrances.Length; i++)
                {
                    entrances[i].Update();
                }
            }

            public void OnPageClose()
            {
                if (updateEvent != null)
                    updateEvent.Cancel();
            }

            public void Update()
            {
            }
        }

        public class AttributeManager : IWidget
        {
            /// <summary>
            /// Row 0 is strength, 1 speed, 2 stamina and 3 health, each wired with its own
            /// delegates.
            /// </summary>
            Attribute[] attributes = new Attribute[4];

            public AttributeManager(Transform gp)
            {
                // Arguments in order: base value, value with equipment, next value, cost at the
                // current level, current level, currency icon, upgrade action and popup. The popup
                // runs after the upgrade action and reads the bean at level - 1; if the upgrade
                // raised the level by one, that is the row whose cost was just paid.
                attributes[0] = new Attribute(gp.Find("gyplay_power"),
                    () => { return BFPlayer.strength; }, () => { return BFPlayer.EquipStrength(); }, () => { return BFTrain.NextStrength; },
                    () => { return SdConfig.Instance.shAttribute.GetCost(BFTrain.StrengthLevel); },
                    () => { return BFTrain.StrengthLevel; },
                    () => { return SdConfig.Instance.shAttribute.GetMoneyIcon(BFTrain.StrengthLevel); },
                    () => { BFTrain.UpgradeStrength(); },
                    () => { int add = SdConfig.Instance.shAttribute.GetBean(BFTrain.StrengthLevel - 1).point; PageManager.Instance.GetPage<PageEffect>().train.PopStrength("STRENGTH +" + add); });
                attributes[1] = new Attribute(gp.Find("gyplay_speed"),
                   () => { return BFPlayer.speed; }, () => { return BFPlayer.EquipSpeed(); }, () => { return BFTrain.NextSpeed; },
                    () => { return SdConfig.Instance.shAttribute.GetCost(BFTrain.SpeedLevel); },
                   () => { return BFTrain.SpeedLevel; },
                    () => { return SdConfig.Instance.shAttribute.GetMoneyIcon(BFTrain.SpeedLevel); },
                    () => { BFTrain.UpgradeSpeed(); },
                    () => { int add = SdConfig.Instance.shAttribute.GetBean(BFTrain.SpeedLevel - 1).point; PageManager.Instance.GetPage<PageEffect>().train.PopSpeed("SPEED +" + add); });
                attributes[2] = new Attribute(gp.Find("gyplay_stamina"),
                    () => { return BFPlayer.stamina; }, () => { return BFPlayer.EquipStamina(); }, () => { return BFTrain.NextStamina; },
                     () => { return SdConfig.Instance.shAttribute.GetCost(BFTrain.StaminaLevel); },
                    () => { return BFTrain.StaminaLevel; },
                    () => { return SdConfig.Instance.shAttribute.GetMoneyIcon(BFTrain.StaminaLevel); },
                    () => { BFTrain.UpgradeStamina(); },
                    () => { int add = SdConfig.Instance.shAttribute.GetBean(BFTrain.StaminaLevel - 1).point; PageManager.Instance.GetPage<PageEffect>().train.PopStamina("STAMINA +" + add); });
                attributes[3] = new Attribute(gp.Find("gyplay_health"),
                      () => { return BFPlayer.health; }, () => { return BFPlayer.EquipHealth(); }, () => { return BFTrain.NextHealth; },
                     () => { return SdConfig.Instance.shAttribute.GetCost(BFTrain.HealthLevel); },
                       () => { return BFTrain.HealthLevel; },
                    () => { return SdConfig.Instance.shAttribute.GetMoneyIcon(BFTrain.HealthLevel); }, () => { BFTrain.UpgradeHealth(); },
                    () => { int add = SdConfig.Instance.shAttribute.GetBean(BFTrain.HealthLevel - 1).point; PageManager.Instance.GetPage<PageEffect>().train.PopHealth("HEALTH +" + add); });
            }

            /// <summary>
            /// Redraws every row on show; each row's Update also plays a random skill animation on
            /// the player model.
            /// </summary>
            public void OnPageShow()
            {
                for (int i = 0; i < attributes.Length; i++)
                {
                    if (attributes[i] != null)
                        attributes[i].Update();
                }
            }

            public void OnPageClose()
            {

            }

            public void Update()
            {

            }

        }

        /// <summary>
        /// One daily training slot: shows its remaining free uses when there are any, otherwise a
        /// recovery countdown with a button that buys an extra session.
        /// </summary>
        public class TrainEntrance
        {
            int trainID;

            Transform gpTrain;
            Transform gpBuy2NextFreeTime;
            Transform gpBtnBuy;
            UILabel lbRemainTime;
            UILabel lbBuyCost;
            UILabel lbRemainNum;
            UILabel lbAddAttr;
            /// <summary>
            /// gp is the gyplay_trainingN child; the inner group it uses is named gyplay_training1
            /// for every N.
            /// </summary>
            public TrainEntrance(Transform gp, int trainID)
            {

                this.trainID = trainID;

                lbAddAttr = gp.FindComponent<UILabel>("gyplay_training1/gyplay_");
                gpTrain = gp.Find("gyplay_training1");
                gpBuy2NextFreeTime = gp.Find("gyplay_buy");
                gpBtnBuy = gp.Find("gyplay_buy/gyplay_btn_red");
                lbRemainTime = gpBuy2NextFreeTime.FindComponent<UILabel>("lb_remain_time");
                lbRemainNum = gpTrain.FindComponent<UILabel>("bg_num/lb_num");

                lbBuyCost = gpBuy2NextFreeTime.FindComponent<UILabel>("gyplay_btn_red/gyplay_num");

                // Cost label is filled once from global config.
                lbBuyCost.text = ShGlobal.G.gym_cost.ToString();


                gpTrain.AddButtonScriptInChild("gyplay_skillSlot2", BtnTrainFree);
                gpBuy2NextFreeTime.AddButtonScriptInChild("gyplay_btn_red/gyplay_red", BtnTrainGold);


            }

            /// <summary>
            /// Spends one free use, then starts the minigame. Update hides this button's group
            /// whenever RemainNum is 0.
            /// </summary>
            void BtnTrainFree()
            {
                Singleton<BFTrain>.Instance.trains[trainID].ChangeRemainNum(-1);

                DoTrain(trainID);
            }
            void BtnTrainGold()
            {
                // The paid path opens DialogTrainBuy with the training id.
                PageManager.Instance.Show<DialogTrainBuy>(trainID);
            }

            /// <summary>
            /// Static and needs only the training id. Transit gets two callbacks: the first shows
            /// PageSmallGame for this training; the second adds 1 to achievement type 4, logs the
            /// session and starts the game.
            /// </summary>
            public static void DoTrain(int trainID)
            {
                PageManager.Instance.GetPage<PageLoading>().Transit(() =>
                {
                    PageManager.Instance.Show<PageSmallGame>(trainID);
                }, () => {
                    BFAchievement.AddParmWithType(4, 1);
                    Singleton<FlurryLogger>.Instance.Train_Num();
                    PageManager.Instance.GetPage<PageSmallGame>().BeginGame();
                });
            }

            public void Update()
            {
                // Data is fetched by index on every call.
                RecoveryData data = Singleton<BFTrain>.Instance.trains[trainID];

                if (data.RemainNum > 0)
                {
                    gpTrain.UIShow();
                    gpBuy2NextFreeTime.UIHide();

                    lbRemainNum.text = data.RemainNum.ToString();
                }
                else
                {
                    gpTrain.UIHide();
                    gpBuy2NextFreeTime.UIShow();

                    // Countdown shows the seconds left until the next recovery.
                    lbRemainTime.text = sd.util.time.TimeHelper.FormatTime000000(data.RemainRecoveryTimeSec());
                }

                // The buy button and the add-attribute label are hidden on every update, in both
                // branches.
                gpBtnBuy.UIHide();
                lbAddAttr.transform.UIHide();
            }
        }

        //基本属性进度条
        public class BaseAttributeProgress
        {
            protected Transform gp;
            protected UILabel lbCurValue;
            protected UISlider sliderCur;
            protected UISlider sliderNext;

            /// <summary>
            /// Two sliders show the current value and the value after the next upgrade; the
            /// subclass supplies the child paths.
            /// </summary>
            public BaseAttributeProgress(Transform gp, string curPath, string nextPath, string curValuePath)
            {
                this.gp = gp;
               
                sliderCur = gp.FindComponent<UISlider>(curPath);
                sliderNext = gp.FindComponent<UISlider>(nextPath);
                lbCurValue = gp.FindComponent<UILabel>(curValuePath);

            }
        }

        //属性
        class Attribute : BaseAttributeProgress
        {
            Transform gpBtnBuy;
            UILabel lbCost;
            UISprite moneyIcon;
            GetInt getCurOriginValue;//获得当前数值 不包含装备攻击力
            GetInt getEquipedValue;//获得当前数值 包含装备攻击力

            GetInt getNextValue;//获得下一级升级数值
            GetInt getCost;//获得升级消耗

            GetInt getCurLevel;//获得当前等级

            GetString getMoneyIcon;//获得消耗货币 icon

            /// <summary>
            /// The getters are called on every Update, so the row reflects BFPlayer and BFTrain at
            /// that moment. upgradeAttr and popInfo are captured by the button lambda rather than
            /// stored in fields.
            /// </summary>
            public Attribute(Transform gp, GetInt getCurOriginValue, GetInt getEquipedValue, GetInt getNextValue, GetInt getCost,
                GetInt getCurLevel, GetString getMoneyIcon, Action upgradeAttr, Action popInfo)
                : base(gp, "gyplay_jindu/gyplay_detail_gy2", "gyplay_jindu/gyplay_detail_gy",
                "gyplay_jindu/gyplay_100")
            {

                this.getCurOriginValue = getCurOriginValue;
                this.getEquipedValue = getEquipedValue;
                this.getNextValue = getNextValue;
                this.getCurLevel = getCurLevel;
                this.getCost = getCost;
                this.getMoneyIcon = getMoneyIcon;

                gpBtnBuy = gp.Find("gyplay_buy");
                lbCost = gp.FindComponent<UILabel>("gyplay_buy/gyplay_");
                moneyIcon = gp.FindComponent<UISprite>("gyplay_buy/gyplay_gems_icon");


                // On click, pay first. On success it plays the sound, upgrades, pops the text,
                // redraws and logs, in that order. A failed payment does nothing.
                gp.AddButtonScriptInChild("gyplay_buy/gyplay_btn_red", () =>
                {
                    if (Payment())
                    {
                        SoundManager.Instance.Play("sfx/fx_levelup");
                        upgradeAttr();
                        popInfo();
                        Update();
                        Singleton<FlurryLogger>.Instance.Upgrade_Attributes();
                    }

                });

            }

            /// <summary>
            /// Currency is chosen by icon name: bucks_icon pays silver, gems_icon pays gold, and
            /// any other name returns false. The level has not changed yet when the cost is logged,
            /// so the logged cost equals the charged cost.
            /// </summary>
            bool Payment()
            {
                if (getMoneyIcon() == "bucks_icon" &&
                    BFController.Instance.ChangeSilver(-getCost(), string.Empty))
                {
                    Singleton<FlurryLogger>.Instance.Silver_Consume("upgrade_attribute", getCost().ToString());
                    return true;
                }
                if (getMoneyIcon() == "gems_icon" &&
                    BFController.Instance.ChangeGold(-getCost(), null, string.Empty))
                {
                    Singleton<FlurryLogger>.Instance.Gold_Consumed("upgrade_attribute", getCost().ToString());
                    return true;
                }
                return false;
            }


            public void Update()
            {
                lbCost.text = getCost().ToString();
                lbCurValue.text = getEquipedValue().ToString();
                moneyIcon.spriteName = getMoneyIcon();

                // The buy button is hidden once the level passes ShAttribute.maxLevel or the base
                // stat, without equipment, reaches BFPlayer.MaxOriginAttr.
                if (getCurLevel() > ShAttribute.maxLevel || getCurOriginValue() >= BFPlayer.MaxOriginAttr)
                {
                    gpBtnBuy.UIHide();
                }
                else
                {
                    gpBtnBuy.UIShow();
                }
                // Both sliders are scaled by ShAttribute.maxAttr; for example, an equipped value
                // of 50 with maxAttr 200 gives 0.25. The current slider includes equipment, while
                // the next slider uses getNextValue.
                sliderCur.value = getEquipedValue() * 1.0f / ShAttribute.maxAttr;
                sliderNext.value = getNextValue() * 1.0f / ShAttribute.maxAttr;

                // Every row update triggers a random skill animation, including the four updates
                // on page show.
                MainPageContext.Instance.uiPlayerModel.skillAnimator.PlayRandomSkill();
            }

            /// <summary>
            /// Delegate types for the getters that AttributeManager passes in.
            /// </summary>
            public delegate string GetString();
            public delegate int GetInt();
        }


    }
}
