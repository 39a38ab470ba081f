/*
 * Builds a full-screen store page from its panel: one left slot bound to config bean 0, six right
 * slots bound to beans 1 to 6, and a refresh bar with a cost label and a countdown. Each slot is a
 * BaseSmallItem subclass that reads its live price, currency and sold state from BFStore by the
 * bean's slot. Buying goes through DialogStoreBuy, deducts silver or gold, marks the item sold and
 * then runs the subclass's AddItem reward. RefreshManager ticks once a second. When BFStore
 * reports a refresh is due, or the refresh button is pressed, it refreshes the store and redraws
 * every right slot through the RightItemManager it shares with the page.
 */
using UnityEngine;
using brinenor.ui;
using UI;
using jalriNor.Unity.GameObjects;
using Config.JsonConfig;
using Config.Sheet;
using Util;
using jalriNor.Cs;
using jalriNor.Unity;
using Database;

namespace UI.DALMEDOR
{
    public class PageStore : AbsFullScreenPage
    {

        /// <summary>
        /// Everything is configured through the base constructor; widgets are created later in
        /// Initiate.
        /// </summary>
        public PageStore()
            : base(UILife.Local, true, "storepanel")
        {

        }
        protected override void Initiate()
        {
            // The left slot takes bean 0, while RightItemManager takes beans 1 to 6.
            RegisterWidget<LeftItem>(new LeftItem(panelTrans.Find("store_left"), SdConfig.Instance.store.GetBean(0)));
            // Kept in a local so the same instance can be passed to RefreshManager, which redraws
            // these slots after each store refresh.
            RightItemManager rightManager = new RightItemManager(panelTrans.Find("store_right"));
            RegisterWidget<RightItemManager>(rightManager);
            RegisterWidget<RefreshManager>(new RefreshManager(panelTrans.Find("store_refresh"), rightManager));
        }
        public override void Show(params object[] parms)
        {
            base.Show(parms);
            PageBackground.Instance.Show();
            // The red-dot flag is cleared on every show, so opening the store counts as seeing it.
            BFStore.HasReddot = false;    
        }
        public override void Close()
        {
            base.Close();
            PageBackground.Instance.Close();
        }

        //Refresh
        class RefreshManager : IWidget
        {
            private UILabel lbTime;
            private UILabel lbCost;
            /// <summary>
            /// Tick that drives the countdown; it is replaced on each page show and cancelled on
            /// page close.
            /// </summary>
            private ITimeEvent timeEvent;
            /// <summary>
            /// Shared right-slot manager, redrawn after each refresh so sold flags and prices match
            /// the new stock.
            /// </summary>
            private RightItemManager manager;

            public RefreshManager(Transform gp, RightItemManager manager)
            {
                this.manager = manager;

                lbTime = gp.FindComponent<UILabel>("store_time");
                lbCost = gp.FindComponent<UILabel>("store_buy/store_num");

                gp.AddButtonScriptInChild("store_buy/store_btn_red", BtnRefresh);

                // Refresh cost is read from global config once, at construction.
                lbCost.text = ShGlobal.G.store_refresh_cost.ToString();
                // A tick is already started here; OnPageShow cancels it before scheduling its own.
                timeEvent = TimeHandler.Instance.Default.Schedule(1, -1, (time, totTime) => { Refresh(); });    
            }

            /// <summary>
            /// Shared by the button and the automatic refresh: regenerates stock, clears the red
            /// dot, then redraws all right slots.
            /// </summary>
            void BtnRefresh()
            {
                BFStore.Refresh();
                BFStore.HasReddot = false;
                manager.OnPageShow();
            }

            /// <summary>
            /// Runs on each tick. It performs an automatic refresh first when one is due, then
            /// shows the seconds left as hours, minutes and seconds.
            /// </summary>
            void Refresh()
            {
                if (BFStore.IsNeedRefresh)
                {
                    BtnRefresh();
                }
                int remainSec = BFStore.RemainAutoRefreshSec;
                // Example: remainSec 3725 gives 3725/60/60 = 1, 3725/60%60 = 2 and 3725%60 = 5,
                // shown as 01:02:05; hours are not wrapped, so 90000 seconds shows as 25:00:00.
                lbTime.text = string.Format("NEXT REFERESH TIME: {0:D2}:{1:D2}:{2:D2}", remainSec / 60 / 60, remainSec / 60 % 60, remainSec % 60);     
            }

            /// <summary>
            /// Cancelling first keeps a single tick alive across repeated shows, and the immediate
            /// Refresh fills the label without waiting for the first tick.
            /// </summary>
            public void OnPageShow()
            {
                if (timeEvent != null)
                    timeEvent.Cancel();

                timeEvent = TimeHandler.Instance.Default.Schedule(1, -1, (time, totTime) => { Refresh(); });
                Refresh();
            }

            public void OnPageClose()
            {
                timeEvent.Cancel();
            }

            public void Update()
            {
                
            }
        }

        /// <summary>
        /// Left slot for bean 0 using the base buy flow; its AddItem adds nothing on purchase.
        /// </summary>
        class LeftItem : BaseSmallItem, IWidget
        {
            public LeftItem(Transform gp, StoreBean bean)
                : base(gp, bean)
            {
                
            }

            /// <summary>
            /// Redrawn here on show because it is not one of RightItemManager's slots.
            /// </summary>
            public void OnPageShow()
            {
                Refresh();
            }

            public void OnPageClose()
            {
                
            }

            public void Update()
            {
                
            }

            protected override void AddItem()
            {

            }
        }

        //Right
        class RightItemManager : IWidget
        {

            /// <summary>
            /// Six slots: index i uses config bean i + 1 and the child store_item(i + 1).
            /// </summary>
            BaseSmallItem[] items = new BaseSmallItem[6];

            public RightItemManager(Transform gp)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    var bean = SdConfig.Instance.store.GetBean(i + 1);
                    Transform itemGp = gp.Find("store_item" + (i + 1));
                    // The index alone decides which reward subclass a slot gets, so the config row
                    // and child object at that position are paired with that reward.
                    if (i == 0)//冒险点数
                    {
                        items[i] = new ProfileSlot(itemGp, bean);
                    }
                    else if (i == 1)//体力
                    {
                        items[i] = new EnergySlot(itemGp, bean);
                    }
                    else if (i == 2)//训练
                    {
                        items[i] = new TrainSlot(itemGp, bean);
                    }
                    else if (i == 3)//双倍体力
                    {
                        items[i] = new DoubleEnergySlot(itemGp, bean);
                    }
                    else if (i == 4)//银币
                    {
                        items[i] = new SilverSlot(itemGp, bean);
                    }
                    else if (i == 5)//金币
                    {
                        items[i] = new GoldSlot(itemGp, bean);
                    }
                }
            }

            /// <summary>
            /// Redraws each slot from current BFStore state; this runs on page show and after every
            /// store refresh.
            /// </summary>
            public void OnPageShow()
            {
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].Refresh();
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
        /// Grants the profile named by the store item's ProfileID and shows that profile's name.
        /// </summary>
        class ProfileSlot : BaseSmallItem //冒险点数
        {
            public ProfileSlot(Transform gp, StoreBean bean)
                : base(gp, bean)
            {

            }
            protected override void AddItem()
            {
                BFProfile.AddProfile(GetBFItem().ProfileID);
            }

            public override void Refresh()
            {
                // base.Refresh sets lbName from the bean, so the profile name has to be written
                // after it to take effect.
                base.Refresh();
                var item = GetBFItem();
                ProfileBean itemBean = SdConfig.Instance.shProfile.GetBean(item.ProfileID);
                lbName.text = itemBean.name;
            }
        }



        class EnergySlot : BaseSmallItem //体力     
        {
            public EnergySlot(Transform gp, StoreBean bean)
                : base(gp, bean)
            {

            }

            /// <summary>
            /// Adds ItemNum energy.
            /// </summary>
            protected override void AddItem()
            {
                BFController.Instance.ChangeEnergy(GetBFItem().ItemNum);
            }
        }

        class TrainSlot : BaseSmallItem //训练      
        {
            public TrainSlot(Transform gp, StoreBean bean)
                : base(gp, bean)
            {

            }

            protected override void AddItem()
            {
                var item = GetBFItem();
               
                // ItemNum chooses which training entry gets one extra use: 1 goes to trains[0], 2
                // to trains[1] and 3 to trains[2]; any other value adds nothing.
                if (item.ItemNum == 1)
                    Singleton<BFTrain>.Instance.trains[0].RemainNum++;
                else if (item.ItemNum == 2)
                    Singleton<BFTrain>.Instance.trains[1].RemainNum++;
                else if (item.ItemNum == 3)
                    Singleton<BFTrain>.Instance.trains[2].RemainNum++;
            }

        }

        class DoubleEnergySlot : BaseSmallItem //双倍体力    
        {
            public DoubleEnergySlot(Transform gp, StoreBean bean)
                : base(gp, bean)
            {

            }

            protected override void AddItem()
            {
                // Sets the double-energy flag and redraws the top bar so the change shows at once.
                BFStore.IsEnergyDouble = true;
                PageManager.Instance.GetPage<PageTopBar>().Refresh();
            }
        }

        class SilverSlot : BaseSmallItem //银币            
        {
            public SilverSlot(Transform gp, StoreBean bean)
                : base(gp, bean)
            {

            }

            protected override void AddItem()
            {
                // Adds ItemNum silver, passing an empty string as the second argument.
                BFController.Instance.ChangeSilver(GetBFItem().ItemNum, string.Empty);
            }
        }

        class GoldSlot : BaseSmallItem // 金币
        {
            public GoldSlot(Transform gp, StoreBean bean)
                : base(gp, bean)
            {

            }

            protected override void AddItem()
            {
                // Adds ItemNum gold, passing null and an empty string for the other arguments.
                BFController.Instance.ChangeGold(GetBFItem().ItemNum,null, string.Empty);
            }
        }

        /// <summary>
        /// Common slot view: finds labels and groups under the slot transform, wires the buy button
        /// and switches between the buy, owned and sold-out groups. Subclasses supply the reward in
        /// AddItem and may override Refresh.
        /// </summary>
        abstract class BaseSmallItem
        {
            protected UILabel lbName;
            protected UILabel lbCost;
            protected UISprite iconItem;
            protected UISprite iconCurrency;

            Transform gpOwned;
            Transform gpSoldOut;
            Transform gpBuy;

            /// <summary>
            /// Config row; its slot is the key into BFStore for live price, currency and sold
            /// state.
            /// </summary>
            protected StoreBean bean;

            protected abstract void AddItem();

            public BaseSmallItem(Transform gp, StoreBean bean)
            {
                this.bean = bean;
                lbName = gp.FindComponent<UILabel>("store_name");
                lbCost = gp.FindComponent<UILabel>("store_buy/store_num"); iconItem = gp.FindComponent<UISprite>("store_buy/store_bucks_icon");
                iconCurrency = gp.FindComponent<UISprite>("store_buy/store_bucks_icon");

                gpOwned = gp.Find("store_owned");
                gpSoldOut = gp.Find("store_soldout");
                gpBuy = gp.Find("store_buy");
                gpBuy.AddButtonScriptInChild("store_btn_red", BtnBuy, GameObjectHelper.BtnType.Normal, false);
            }

            /// <summary>
            /// Opens DialogStoreBuy with the item's price type and price; the callback handed to
            /// the dialog performs the purchase.
            /// </summary>
            protected void BtnBuy()
            {
                var item = BFStore.GetStoreItem(bean.slot);
                PageManager.Instance.Show<DialogStoreBuy>(item.PriceType, item.Price, new PageManager.CallbackWrapper(() =>
                {
                    // PriceType 1 pays in silver; every other value pays in gold.
                    if (item.PriceType == 1)
                    {
                        // Sold state is read again inside the callback, so a slot that became sold
                        // while the dialog was open is not charged. A false result from
                        // ChangeSilver stops the purchase.
                        if (!BFStore.GetStoreItem(bean.slot).IsSold && BFController.Instance.ChangeSilver(-item.Price, string.Empty))
                        {
                            bool isOk = BFStore.Buy(bean.slot);
                            
                            // The item is marked sold, the reward granted and the spend logged
                            // only when Buy succeeds.
                            if (isOk)
                            {
                                item.IsSold = true;
                                AddItem();
                                Singleton<FlurryLogger>.Instance.Silver_Consume("buy_store: "+bean.slot, item.Price.ToString());
                            }
                        }
                    }
                    else
                    {
                        // Same checks as the silver branch, charging gold instead.
                        if (!BFStore.GetStoreItem(bean.slot).IsSold && BFController.Instance.ChangeGold(-item.Price, null, string.Empty))
                        {
                            bool isOk = BFStore.Buy(bean.slot);
                            
                            if (isOk)
                            {
                                item.IsSold = true;
                                AddItem();
                                Singleton<FlurryLogger>.Instance.Gold_Consumed("buy_store: " + bean.slot, item.Price.ToString());
                            }
                        }
                    }
                    // Redraws whether or not the purchase went through.
                    Refresh();
                }));
            }

            /// <summary>
            /// A sold item with bean.refresh == 1 shows the sold-out group, any other sold item
            /// shows the owned group, and an unsold item shows the buy group. Example: refresh 0
            /// with IsSold true shows owned.
            /// </summary>
            public virtual void Refresh()
            {
                var item = BFStore.GetStoreItem(bean.slot);
                if (item.IsSold)
                {
                    if (bean.refresh == 1)
                    {
                        GameObjectHelper.UIHide(gpBuy);
                        GameObjectHelper.UIHide(gpOwned);
                        GameObjectHelper.UIShow(gpSoldOut);
                    }
                    else
                    {
                        GameObjectHelper.UIHide(gpBuy);
                        GameObjectHelper.UIShow(gpOwned);
                        GameObjectHelper.UIHide(gpSoldOut);
                    }
                }
                else
                {
                    GameObjectHelper.UIShow(gpBuy);
                    GameObjectHelper.UIHide(gpOwned);
                    GameObjectHelper.UIHide(gpSoldOut);
                }
                // Currency icon and price come from live store state; the name comes from config.
                UIHelper.SetCurrencyIcon(iconCurrency, item.PriceType);
                lbCost.text = item.Price.ToString();

                lbName.text = bean.name;
            }

            /// <summary>
            /// Looks up live state on every call instead of caching it, so subclasses see the
            /// current stock after a refresh.
            /// </summary>
            protected BFStore.StoreItem GetBFItem()
            {
                return BFStore.GetStoreItem(bean.slot);
            }
         
        }

    }
}
