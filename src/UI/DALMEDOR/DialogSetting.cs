/*
 * Settings dialog built on a shared settings base, with a credits view on the same panel. Initiate
 * runs the base setup before its own lookups. Each Show resets to the settings state by hiding the
 * credits group and restoring the title, then logs an open event and asks the platform for a
 * feature view. The credit button switches the title and shows the frame and credits groups.
 */
using UnityEngine;
using yX.Cs;
using jalriNor.Unity;
using brinenor.ui;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class DialogSetting : AbsSettingPart
    {
        Transform gpCredits;
        Transform gpFrame;

        UILabel lbTitle;

        public DialogSetting()
            : base(UILife.Local, "settingpanel")
        {

        }

        protected override string flurryFrom
        {
            get
            {
                return "MainPage";
            }
        }

        protected override string ClosePath()
        {
            return "setting_tanchuang/setting_close";
        }

        protected override void Initiate()
        {
            base.Initiate();

            gpFrame = panelTrans.Find("setting_tanchuang");
            gpCredits = panelTrans.Find("credits");

            lbTitle = panelTrans.FindComponent<UILabel>("setting_tanchuang/setting_title");

            this.InitButton("setting_confirm/setting_normalButton", BtnCredit);
        }

        void BtnCredit()
        {
            lbTitle.text = "CREDITS";
            // The root is made active again right after UIHide, so the groups shown next sit under
            // an active object.
            this.GameObject.UIHide();
            this.GameObject.SetActive(true);
            gpFrame.UIShow();
            gpCredits.UIShow();
        }

        public override void Show(params object[] parms)
        {
			base.Show(parms);
            gpCredits.UIHide();
			lbTitle.text = "SETTING";
            Singleton<FlurryLogger>.Instance.Setting_Open("main_page");
            DoodlePlatform.ShowFeatureviewRect(DoodlePlatform.LAND_BOTTOM);
        }
    }
}
