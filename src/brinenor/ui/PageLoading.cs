/*
 * Loading page with a progress slider, a random tip and an animated Loading label. SceneSwitcher's
 * Update calls UpdateProgress every frame: the slider eases toward the target value and the label
 * changes every half second. Show resets the slider, picks a tip and hides ads. Close shows a
 * feature view when the career flag is set and then clears the flag. Transit shows the page, fills
 * the slider over a short timed schedule and closes it between two callbacks.
 */
using Game;
using player.Util;
using System;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace brinenor.ui
{
    internal class CfgPageLoading
    {
        public const string lbTipPath = "loadingstart_loading/loadingstart_loadingtips";
        public const string lbLoadingPath = "loadingstart_loading/loadingstart_loadingbigtxt";
    }

    public class PageLoading : AbsAnchorPage
    {
        private UISlider slider;
        private UILabel lbLoading;
        private UILabel lbTip;
        string[] strLoading=new string[]{"Loading.","Loading..","Loading..."};
        int idx;
        TimeAcc acc=new TimeAcc(0.5f);
        public PageLoading()
            : base(UILife.Local, "loading")
        {
            // Raises the panel depth by 10 above the value the base constructor set.
            this.panel.depth += 10;
        }

        protected override void Initiate()
        {
            this.slider = panelTrans.GetComponentInChildren<UISlider>();
            lbLoading = panelTrans.FindComponent<UILabel>(CfgPageLoading.lbLoadingPath);
            lbTip = panelTrans.FindComponent<UILabel>(CfgPageLoading.lbTipPath);
        }

        public void UpdateProgress(float progress)
        {
            // Covers 10% of the remaining gap on each call, so the bar trails the real value. From
            // 0 toward 1 it reads 0.1, then 0.19, then 0.271.
            this.slider.value = Mathf.Lerp(slider.value, progress, 0.1f);
            if (acc.Update())
            {
                // Cycles through the three label texts and wraps from index 2 back to 0.
                idx=(idx+1)%strLoading.Length;
                lbLoading.text=strLoading[idx];
            }
        }

        public void SetHideAdOnClose(bool val)
        {
            hideAdOnClose = val;
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            hideAdOnClose = true;
            this.slider.value = 0f;
            lbTip.text= SdConfig.Instance.shLoadingTips.GetRandomBean().Text;
            DoodlePlatform.HideAllAds();
        }

        public override void Close()
        {
            base.Close();
            if (GlobalData.Instance.isShowCareerFeatureView)
            {
                DoodlePlatform.ShowFeatureviewRect(DoodlePlatform.LAND_BOTTOM);
            }
            // The flag is cleared on every close, so the feature view appears only on the first
            // close after the flag is set.
            GlobalData.Instance.isShowCareerFeatureView = false;
        }

        public void Transit(Action onStart,Action onFinished)
        {
            this.Show();
            float duration = 0.5f;
            onStart();
            // Schedules (int)(0.5 / 0.01) ticks at 0.01 s. Each tick sets the slider to time over
            // totTime, and the final callback closes the page and then runs onFinished.
            Util.TimeHandler.Instance.Default.Schedule(0.01f, (int)(duration / 0.01f), (time, totTime) =>
            {
                this.slider.value = time * 1f / totTime;
            }, null, () =>
            {
                this.Close();
                onFinished();
            });
        }
    }
}
