/*
 * Drives a full-screen character-customisation page. A category tab picks a list of ProfileBean
 * decor items, TableManager lays them into a fixed pool of DecorItem rows, and each row lets the
 * player preview, buy or equip its item. Previewing updates the shared player model, its camera
 * and the AttributeManager stat bars, which show how a candidate item would change equipped stats
 * compared with the item it replaces. Skin and hair colour pickers built on ColorManager write the
 * chosen index back to BFPlayer and refresh their swatch. Initiate must run before Show, since
 * Show uses the sprites and table that Initiate builds.
 */
using System;
using System.Collections.Generic;
using yX;
using yX.Cs;
using brinenor.ui;
using brinenor.scene;
using jalriNor.Unity.GameObjects;
using jalriNor.Unity;
using UnityEngine;
using Config;
using Database;

namespace UI.DALMEDOR
{
    public class PageProfile : AbsFullScreenPage
    {
        /// <summary>
        /// Static, so one flag is shared by every instance; Show sets it to true.
        /// </summary>
        public static bool isAreadyOpen = false;

        TableManager tableManager;

        /// <summary>
        /// The selected tab's background uses chooseSprite and the others use unchooseSprite.
        /// picBack holds the five tab backgrounds in button order: gloves, trunks, hair, mustaches,
        /// tattoos.
        /// </summary>
        const string chooseSprite = "fighterStatsBack";
        const string unchooseSprite = "pic_gry";
        UISprite[] picBack = new UISprite[5];

        /// <summary>
        /// Owned-only filter taken from the toggle. It is passed to TableManager.SetTable, which
        /// then skips beans the player does not own.
        /// </summary>
        bool isToggle;

        public PageProfile()
            : base(UILife.Local, true, "profilepanel")
        {
        }
        protected override void Initiate()
        {
            // Created first because TableManager hands this widget to every DecorItem for stat
            // previews.
            AttributeManager attr = RegisterWidget<AttributeManager>(new AttributeManager(this.panelTrans.Find("profile_leftleft")));
            RegisterWidget(new SkinColorManager(this.panelTrans.Find("profile_leftleft/complexion/btn"),
                this.panelTrans.Find("profile_leftleft/complexion/profile_di"),
                this.panelTrans.FindComponent<UIWidget>("profile_leftleft/complexion/skin_color")));
            RegisterWidget(new HairColorManager(this.panelTrans.Find("profile_leftleft/hair_color/btn"),
                this.panelTrans.Find("profile_leftleft/hair_color/hair_color_di"),
                this.panelTrans.FindComponent<UIWidget>("profile_leftleft/hair_color/hair_color")));
            tableManager = new TableManager(this.panelTrans, attr);

            for (int i = 0; i < 5; ++i)
            {
                // Tab backgrounds are named profile_1 to profile_5, so index i maps to
                // profile_{i+1}.
                picBack[i] = this.panelTrans.FindComponent<UISprite>(string.Format("profile_right/profile_detaile/profile_{0}/profile_pic_gry", i + 1));
            }
            float btnScale = 1.6f;
            InitButton("profile_right/profile_detaile/profile_1/profile_icon_hair", BtnGlove, GameObjectHelper.BtnType.Normal, false, btnScale, btnScale);
            InitButton("profile_right/profile_detaile/profile_2/profile_icon_hair", BtnTrunk, GameObjectHelper.BtnType.Normal, false, btnScale, btnScale);
            InitButton("profile_right/profile_detaile/profile_3/profile_icon_hair", BtnHair, GameObjectHelper.BtnType.Normal, false, btnScale, btnScale);
            InitButton("profile_right/profile_detaile/profile_4/profile_icon_hair", BtnMustache, GameObjectHelper.BtnType.Normal, false, btnScale, btnScale);
            InitButton("profile_right/profile_detaile/profile_5/profile_icon_hair", BtnTattoo, GameObjectHelper.BtnType.Normal, false, btnScale, btnScale);

            UIToggle toggle = this.panelTrans.FindComponent<UIToggle>("profile_right/profile_own/profile_pic_gry");
            // Rebuilds the current list with the new filter. ChooseType receives the list that is
            // already shown, so only the changed toggle value triggers SetTable.
            EventDelegate.Set(toggle.onChange, () =>{
                isToggle = UIToggle.current.isChecked;
                ChooseType(tableManager.profileList);
            });
        }

        /// <summary>
        /// Forwards drag deltas to the shared player model.
        /// </summary>
        void OnDrag(GameObject go, Vector2 delta)
        {
            MainPageContext.Instance.uiPlayerModel.OnDrag(delta);
        }

        #region PageFullScreenBase override
        /// <summary>
        /// Resets the model's decor to the saved player state, highlights the gloves tab and always
        /// rebuilds the table with gloves. The tab buttons go through ChooseType instead.
        /// </summary>
        public override void Show(params object[] parms)
        {
            PageProfile.isAreadyOpen = true;

            base.Show(parms);
            PageBackground.Instance.Show();
            var bean = BFPlayer.ToPlayerBean();
            MainPageContext.Instance.uiPlayerModel.ShowProfile(bean);
            MainPageContext.Instance.uiPlayerModel.decor.SetAll(bean);

            UnchooseType();
            picBack[0].spriteName = chooseSprite;
            tableManager.SetTable(SdConfig.Instance.shProfile.gloves, isToggle);
        }
        public override void Close()
        {
            base.Close();
            PageBackground.Instance.Close();

            // Leaves the model cameras on while SceneSwitcher reports a playing scene; otherwise
            // turns them off.
            if (!SceneSwitcher.Instance.IsPlayingScene)
                MainPageContext.Instance.uiPlayerModel.DeactiveCameras();
        }
        #endregion

        #region Button callback

        void UnchooseType()
        {
            for (int i = 0; i < picBack.Length; ++i)
            {
                picBack[i].spriteName = unchooseSprite;
            }
        }

        /// <summary>
        /// Drops any preview left over from another tab: restores the model to the saved player
        /// bean and redraws the stat bars without a buff overlay.
        /// </summary>
        void ResetDecor()
        {
            MainPageContext.Instance.uiPlayerModel.decor.SetAll(BFPlayer.ToPlayerBean());
            GetWidget<AttributeManager>().OnPageShow();
        }

        /// <summary>
        /// Every tab handler uses the same order: clear all highlights, drop previews, highlight
        /// its own tab, then load its list.
        /// </summary>
        void BtnHair()
        {
            UnchooseType();
            ResetDecor();
            picBack[2].spriteName = chooseSprite;
            ChooseType(SdConfig.Instance.shProfile.hairs);
        }

        void BtnMustache()
        {
            UnchooseType();
            ResetDecor();
            picBack[3].spriteName = chooseSprite;
            ChooseType(SdConfig.Instance.shProfile.mustaches);
        }

        void BtnTattoo()
        {
            UnchooseType();
            ResetDecor();
            picBack[4].spriteName = chooseSprite;
            ChooseType(SdConfig.Instance.shProfile.tattoos);
        }

        void BtnGlove()
        {
            UnchooseType();
            ResetDecor();
            picBack[0].spriteName = chooseSprite;
            ChooseType(SdConfig.Instance.shProfile.gloves);
        }
        void BtnTrunk()
        {
            UnchooseType();
            ResetDecor();
            picBack[1].spriteName = chooseSprite;
            ChooseType(SdConfig.Instance.shProfile.trunks);
        }
        #endregion
        /// <summary>
        /// Skips null lists. It also skips the rebuild when the same list object is already shown
        /// with the same filter; lists are compared by reference.
        /// </summary>
        void ChooseType(List<ProfileBean> list)
        {
            if (list == null)
                return;
            if (list != tableManager.profileList || tableManager.isToggle != isToggle)
            {
                tableManager.SetTable(list, isToggle);
            }
        }

        private class HairColorManager : ColorManager
        {
            public HairColorManager(Transform btn, Transform popup, UIWidget currentColor)
                : base(btn, popup, currentColor)
            {
            }

            /// <summary>
            /// Buttons hair_color_1 to hair_color_4 map to colour indices 0 to 3. Each button shows
            /// the menu colour, while the model receives GetColor for the same index.
            /// </summary>
            protected override void InitBtns()
            {
                for (int i = 1; i <= 4; i++)
                {
                    // Copied on every pass so each delegate captures its own index. The for
                    // variable i is one shared variable, and a click would read its final value 5.
                    int idx = i;
                    Transform colorBtn = popup.Find(string.Format("hair_color_{0}", i));
                    colorBtn.GetComponent<UIWidget>().color = SdConfig.Instance.hairColor.GetMenuColor(idx - 1);
                    Color color = SdConfig.Instance.hairColor.GetColor(idx - 1);
                    GameObjectHelper.AddButtonScript(colorBtn.gameObject, delegate
                    {
                        MainPageContext.Instance.uiPlayerModel.decor.SetHairColor(color);
                        BFPlayer.HairColor = idx - 1;
                        // Closes the popup and reloads the swatch from BFPlayer.HairColor.
                        OnPageShow();
                    }, GameObjectHelper.BtnType.Normal, true);
                }
            }

            protected override Color CurrentColor()
            {
                return SdConfig.Instance.hairColor.GetMenuColor(BFPlayer.HairColor);
            }
        }

    }

    class SkinColorManager : ColorManager
    {
        public SkinColorManager(Transform btn, Transform popup, UIWidget currentColor)
            : base(btn, popup, currentColor)
        {
            this.currentColor = currentColor;
        }

        /// <summary>
        /// Five buttons map to skin indices 0 to 4. Each applies separate body and face colours to
        /// the model.
        /// </summary>
        protected override void InitBtns()
        {
            for (int i = 1; i <= 5; i++)
            {
                int idx = i;
                Transform colorBtn = popup.Find(string.Format("skin_color_{0}", i));
                colorBtn.GetComponent<UIWidget>().color = SdConfig.Instance.skinColor.GetMenuColor(idx - 1);

                Color bodyColor = SdConfig.Instance.skinColor.GetBodyColor(idx - 1);
                Color faceColor = SdConfig.Instance.skinColor.GetFaceColor(idx - 1);
                GameObjectHelper.AddButtonScript(colorBtn.gameObject, delegate
                {
                    MainPageContext.Instance.uiPlayerModel.decor.SetSkinColor(bodyColor, faceColor);
                    currentColor.color = bodyColor;
                    BFPlayer.SkinColor = idx - 1;
                    // Closes the popup and sets the swatch to the menu colour for the stored
                    // index, replacing the body colour assigned just above.
                    OnPageShow();
                }, GameObjectHelper.BtnType.Normal, true);
            }
        }

        protected override Color CurrentColor()
        {
            return SdConfig.Instance.skinColor.GetMenuColor(BFPlayer.SkinColor);
        }
    }
    /// <summary>
    /// Base for a swatch button that toggles a popup of colour choices. The constructor stores
    /// popup before calling InitBtns, because each subclass's InitBtns reads popup and runs before
    /// the subclass constructor body.
    /// </summary>
    abstract class ColorManager : IWidget
    {
        protected Transform popup;
        protected UIWidget currentColor;
        public ColorManager(Transform btn, Transform popup, UIWidget currentColor)
        {
            this.popup = popup;
            this.currentColor = currentColor;
            GameObjectHelper.AddButtonScript(btn.gameObject, Click, GameObjectHelper.BtnType.Normal, false);
            // Clicking the popup's own background closes it.
            GameObjectHelper.AddButtonScript(popup.gameObject, OnPageClose, GameObjectHelper.BtnType.None, true);
            InitBtns();
        }

        void Click()
        {
            // Decides whether to open or close by checking whether the popup is currently active.
            if (popup.gameObject.activeSelf)
            {
                OnPageClose();
            }
            else
            {
                GameObjectHelper.UIShow(popup);
            }
        }

        protected abstract void InitBtns();
        protected abstract Color CurrentColor();

        public void OnPageShow()
        {
            OnPageClose();
            currentColor.color = CurrentColor();
        }
        public void OnPageClose() {
            GameObjectHelper.UIHide(popup);
        }
        public void Update() { }
    }
    /// <summary>
    /// Owns a fixed pool of DecorItem rows and fills them from one ProfileBean list at a time.
    /// profileList and isToggle record what is shown, so PageProfile.ChooseType can skip rebuilds
    /// that would change nothing.
    /// </summary>
    class TableManager
    {
        public List<ProfileBean> profileList;
        public bool isToggle;
        UIScrollView scrollView;
        UITable table;
        List<DecorItem> itemList = new List<DecorItem>();
        public TableManager(Transform panel, AttributeManager attributeManager)
        {

            scrollView = panel.FindComponent<UIScrollView>("profile_right/Scroll View");
            table = panel.FindComponent<UITable>("profile_right/Scroll View/Table");

            // Rows are children named 00 to 32, and missing names are skipped. If there are gaps,
            // itemList index i need not match the row's name.
            for (int i = 0; i < 33; ++i)
            {
                Transform container = panel.Find(string.Format("profile_right/Scroll View/Table/{0:D2}", i));
                if (container != null)
                {
                    itemList.Add(new DecorItem(i, container, UnChooseAll, attributeManager));
                }
            }
        }

        public void SetTable(List<ProfileBean> profileList, bool isToggle)
        {
            // Reports when the list has more beans than rows.
            if (profileList.Count > itemList.Count)
            {
                Debug.LogError(string.Format("Table size too small: {0}/{1}", profileList.Count, itemList.Count));
            }

            this.profileList = profileList;
            this.isToggle = isToggle;
            int cnt = 0;
            // cnt counts the rows actually filled. With the filter on, beans that are not owned
            // are skipped, so cnt can be below profileList.Count.
            for (int i = 0; i < profileList.Count; i++)
            {
                ProfileBean bean = profileList[i];
                if (isToggle && !BFProfile.IsOwned(bean.id))
                    continue;
                itemList[cnt++].SetProfile(bean);
            }
            // Leftover rows are hidden and their bean cleared, so UnChoose and BtnChoose ignore
            // them.
            for (int i = cnt; i < itemList.Count; i++)
            {
                itemList[i].Hide();
                itemList[i].bean = null;
            }

            // Rows cnt to 2 are shown briefly while the selection is cleared, the camera is moved
            // and the scroll view is reset, then hidden again below. With cnt 1, rows 1 and 2 are
            // shown and then hidden; with cnt 3 or more, nothing extra is shown.
            int childCnt = cnt;
            for (int i = cnt; i < 3; i++)
            {
                itemList[i].Show();
            }

            // UnChooseAll re-renders every filled row, which clears highlights. The camera then
            // aims at the first row's bean, which is null when no row was filled.
            UnChooseAll();
            itemList[0].MoveCamera(itemList[0].bean);

            scrollView.Reset();

            for (int i = childCnt; i < itemList.Count; i++)
            {
                itemList[i].Hide();
                itemList[i].bean = null;
            }
        }

        public void UnChooseAll()
        {
            for (int i = 0; i < itemList.Count; ++i)
            {
                itemList[i].UnChoose();
            }
        }
    }

    /// <summary>
    /// One row of the table. chooseBean is static, so all rows share a single current selection.
    /// </summary>
    class DecorItem
    {
        public ProfileBean bean;

        static ProfileBean chooseBean;

        Transform container;

        Transform gp;
        Transform gpBuy;
        Transform gpEquip;
        Transform gpEquiped;

        UISprite iconDecor;
        UISprite iconMoney;
        GameObject iconTick;
        GameObject iconChoose;

        UILabel lbCost;
        UILabel lbProperty;

        System.Action unChooseAll;

        int idx;
        AttributeManager attributeManager;
        public DecorItem(int idx, Transform container, System.Action unChooseAll, AttributeManager manager)
        {
            this.idx = idx;
            this.container = container;
            this.gp = container.Find("00");
            this.unChooseAll = unChooseAll;
            this.attributeManager = manager;

            gpBuy = gp.Find("profile_buy");
            iconMoney = gpBuy.FindComponent<UISprite>("profile_bucks_icon");
            gpEquip = gp.Find("profile_equip");
            gpEquiped = gp.Find("profile_equipped");

            iconDecor = gp.FindComponent<UISprite>("profile_item1");
            iconChoose = gp.Find("profile_item_di2").gameObject;
            iconTick = gp.Find("profile_gou").gameObject;

            GameObjectHelper.AddButtonScriptInChild(gp, "profile_buy/profile_btn_red", BtnBuy, GameObjectHelper.BtnType.Normal, false);

            lbCost = gpBuy.FindComponent<UILabel>("profile_num");
            lbProperty = gp.FindComponent<UILabel>("lb_attr_add");

            // Tapping a row previews its bean unless that bean is already the shared selection.
            // All rows are re-rendered first to clear the old highlight.
            GameObjectHelper.AddButtonScript(container.gameObject, () =>
            {
                if (chooseBean == bean)
                    return;
                unChooseAll();
                BtnChoose();
            }, GameObjectHelper.BtnType.Normal, false);

            UIButton btnEquip = GameObjectHelper.AddButtonScriptInChild(gpEquip, "profile_btn_gry", BtnEquip, GameObjectHelper.BtnType.Normal, false);
            // The drag-scroll components let a drag that starts on a button still scroll the list.
            btnEquip.gameObject.AddComponent<UIDragScrollView>();
            UIButton btnBuy = GameObjectHelper.AddButtonScriptInChild(gpBuy, "profile_btn_red", BtnBuy, GameObjectHelper.BtnType.Normal, false);
            btnBuy.gameObject.AddComponent<UIDragScrollView>();
        }

        void BtnBuy()
        {
            // Ownership is recorded only when payment succeeds. The row then switches from the buy
            // group to the equip group.
            if (Payment())
            {
                BFProfile.AddProfile(bean);
                HideStatus(true, false, true);
                GameObjectHelper.UIShow(gpEquip);
                Singleton<FlurryLogger>.Instance.Buy_Profile();
            }
        }

        bool Payment()
        {
            // bean.type picks the currency: "sliver" charges silver and "gold" charges gold, each
            // with the price negated. The Change call's result decides success; any other type
            // returns false without calling either.
            if (bean.type == "sliver" && BFController.Instance.ChangeSilver(-bean.price, string.Empty))
            {
                Singleton<FlurryLogger>.Instance.Silver_Consume("buy_profile", bean.price.ToString());
                return true;
            }
            else if (bean.type == "gold" && BFController.Instance.ChangeGold(-bean.price, null, string.Empty))
            {
                Singleton<FlurryLogger>.Instance.Gold_Consumed("buy_profile", bean.price.ToString());
                return true;
            }
            return false;
        }

        void BtnEquip()
        {
            // After equipping, every row is re-rendered so the tick moves to this item, and then
            // this item is previewed.
            BFPlayer.EquipDecor(bean);
            unChooseAll();
            BtnChoose();
        }

        public void BtnChoose()
        {
            // Empty rows have a null bean, so clicks on them do nothing.
            if (bean != null)
            {
                chooseBean = bean;
                iconChoose.active = true;
                MainPageContext.Instance.uiPlayerModel.decor.SetProfile(bean, BFPlayer.ToPlayerBean());
                attributeManager.SetProfileBuff(bean);
                MoveCamera(bean);
                SoundManager.Instance.Play("sfx/fx_change_clothes");
            }
        }
        public void MoveCamera(ProfileBean bean)
        {
            MainPageContext.Instance.uiPlayerModel.profileCamPos.MoveTarget(bean);
        }

        public void UnChoose()
        {
            // Hides the highlight and re-runs SetProfile, so the row's buy, equip or equipped
            // state reflects current ownership.
            if (bean == null)
                return;
            iconChoose.active = false;
            SetProfile(bean);
        }

        void HideStatus(bool hideBuy = true, bool hideEquip = true, bool hideEquiped = true)
        {
            // Always clears the tick and highlight. The flags choose which of the three action
            // groups to hide, and callers then show the one that remains.
            iconTick.active = false;
            iconChoose.active = false;
            if (hideBuy)
            {
                GameObjectHelper.UIHide(gpBuy);
            }
            if (hideEquip)
            {
                GameObjectHelper.UIHide(gpEquip);
            }
            if (hideEquiped)
            {
                GameObjectHelper.UIHide(gpEquiped);
            }
        }

        /// <summary>
        /// Shows one of three states, checked in order: equipped (tick and equipped group), owned
        /// (equip button), otherwise the buy button with price and currency icon.
        /// </summary>
        public void SetProfile(ProfileBean bean)
        {
            if (bean == null)
                return;
            this.bean = bean;

            lbCost.text = bean.price.ToString();
            iconDecor.SetSpriteName(bean.id, false);
            // Only "sliver" uses the bucks icon; every other type shows gems.
            iconMoney.spriteName = bean.type == "sliver" ? "bucks_icon" : "gems_icon";
            GameObjectHelper.UIShow(container);

            SetBuffProperty();
            if (BFProfile.IsEquipped(bean.id))
            {
                HideStatus(true, true, false);
                iconTick.active = true;
                GameObjectHelper.UIShow(gpEquiped);
            }
            else if (BFProfile.IsOwned(bean.id))
            {
                HideStatus(true, false, true);
                GameObjectHelper.UIShow(gpEquip);
            }
            else
            {
                HideStatus(false, true, true);
                GameObjectHelper.UIShow(gpBuy);
            }
        }

        /// <summary>
        /// One label is shared, so when several stats are nonzero only the last one checked is
        /// shown. The order is power, speed, stamina, health, so a bean with power 2 and health 3
        /// shows HEALTH +3.
        /// </summary>
        void SetBuffProperty()
        {
            lbProperty.gameObject.active = false;
            if (bean.power != 0)
            {
                lbProperty.gameObject.active = true;
                lbProperty.text = string.Format("STRENGTH +{0}", bean.power);
            }
            if (bean.speed != 0)
            {
                lbProperty.gameObject.active = true;
                lbProperty.text = string.Format("SPEED +{0}", bean.speed);
            }
            if (bean.stamina != 0)
            {
                lbProperty.gameObject.active = true;
                lbProperty.text = string.Format("STAMINA +{0}", bean.stamina);
            }
            if (bean.health != 0)
            {
                lbProperty.gameObject.active = true;
                lbProperty.text = string.Format("HEALTH +{0}", bean.health);
            }
        }
        public void Hide()
        {
            GameObjectHelper.UIHide(container);
        }
        public void Show()
        {
            GameObjectHelper.UIShow(container);
        }
    }

    class AttributeManager : IWidget
    {
        Transform gp;

        /// <summary>
        /// Four stat bars: 0 is power, 1 speed, 2 stamina, 3 health. Each reads its equipped total
        /// from BFPlayer.
        /// </summary>
        Attribute[] attributes = new Attribute[4];
        public AttributeManager(Transform gp)
        {
            this.gp = gp;

            attributes[0] = new Attribute(gp.Find("profile_power"), () => BFPlayer.EquipStrength());
            attributes[1] = new Attribute(gp.Find("profile_speed"), () => BFPlayer.EquipSpeed());
            attributes[2] = new Attribute(gp.Find("profile_stamina"), () => BFPlayer.EquipStamina());
            attributes[3] = new Attribute(gp.Find("profile_health"), () => BFPlayer.EquipHealth());
        }
        public void OnPageShow()
        {
            for (int i = 0; i < attributes.Length; ++i)
            {
                attributes[i].Update();
            }
        }

        public void SetProfileBuff(ProfileBean bean)
        {
            // Resets every bar to its equipped value first, so an earlier preview does not linger.
            // It then overlays only the bean's positive stats.
            OnPageShow();
            if (bean.power > 0)
            {
                attributes[0].AddProfileBuff(bean, bean.power, (ProfileBean b) => b.power);
            }
            if (bean.speed > 0)
            {
                attributes[1].AddProfileBuff(bean, bean.speed, (ProfileBean b) => b.speed);
            }
            if (bean.stamina > 0)
            {
                attributes[2].AddProfileBuff(bean, bean.stamina, (ProfileBean b) => b.stamina);
            }
            if (bean.health > 0)
            {
                attributes[3].AddProfileBuff(bean, bean.health, (ProfileBean b) => b.health);
            }
        }

        public void OnPageClose() { }
        public void Update() { }
    }

    /// <summary>
    /// One stat bar with two sliders: sliderCur holds the base value and sliderNext the previewed
    /// value, both as fractions of maxAttr.
    /// </summary>
    class Attribute : PageTrain.BaseAttributeProgress
    {
        public delegate int GetValue();

        GetValue getCurEquipedValue;

        public Attribute(Transform gp, GetValue getCurEquipedValue)
            : base(gp, "profile_detail_red", "profile_detail_green", "profile_00")
        {
            this.getCurEquipedValue = getCurEquipedValue;
        }
        public void Update()
        {
            // Shows only the equipped value and clears the preview slider. For example, 30 with
            // maxAttr 100 fills 0.3.
            sliderCur.value = getCurEquipedValue() * 1.0f / Config.JsonConfig.ShAttribute.maxAttr;
            sliderNext.value = 0;
            lbCurValue.text = getCurEquipedValue().ToString();
        }

        public void AddProfileBuff(ProfileBean newBean, int add, BFPlayer.GetProfileAttr getProfileAttr)
        {
            // Finds the item currently equipped in the same body part. A part not listed below
            // leaves id empty before GetBean.
            string id = string.Empty;
            switch (newBean.part)
            {
                case "Glove":
                    id = BFPlayer.glove;
                    break;
                case "Hair":
                    id = BFPlayer.hair;
                    break;
                case "Huzi_up":
                    id = BFPlayer.huzi_up;
                    break;
                case "Huzi_down":
                    id = BFPlayer.huzi_down;
                    break;
                case "Trunks":
                    id = BFPlayer.trunck;
                    break;
                case "Tattoo_arm":
                    id = BFPlayer.tattoo_arm;
                    break;
                case "Tattoo_front":
                    id = BFPlayer.tattoo_front;
                    break;
                case "Tattoo_back":
                    id = BFPlayer.tattoo_back;
                    break;
            }

            ProfileBean bean = SdConfig.Instance.shProfile.GetBean(id);

            // origin removes the replaced item's contribution. Example: equipped strength 30, the
            // current glove gives 5 and the new glove gives 8, so origin is 25, sliderCur is
            // 25/maxAttr, sliderNext is 33/maxAttr and the label reads 33.
            int origin = getCurEquipedValue() - getProfileAttr(bean);
            if (add < 0)
            {
                sliderNext.value = 0;
            }
            else
            {
                sliderNext.value = (origin + add) * 1.0f / Config.JsonConfig.ShAttribute.maxAttr;
            }
            sliderCur.value = origin * 1.0f / Config.JsonConfig.ShAttribute.maxAttr;
            lbCurValue.text = (origin + add).ToString();

        }
    }

}
