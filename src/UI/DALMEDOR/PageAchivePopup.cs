/*
 * Shows an achievement banner on the global layer. Show fills the name and icon from an
 * AchievementBean and runs an anchor tween. When the tween finishes, it waits 1.5 seconds, then
 * fades the panel alpha from 1 to 0.
 */
using brinenor.ui;
using UnityEngine;
using jalriNor.Unity;
using player.Util.ngui;
using Config;
using Config.Sheet;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class PageAchivePopup : AbsAnchorPage
    {
        UISprite iconAchiveType;
        UILabel lbAchiveName;

        UIAnchor rootAnchor;

        yX.Async.CoroutineTask task;

        public PageAchivePopup()
            : base(UILife.Global, "achievement_popup")
        {
            // Raised by 100 so the banner draws above panels at ordinary depths.
            this.panel.depth += 100;
        }

        protected override void Initiate()
        {
            iconAchiveType = panelTrans.FindComponent<UISprite>("achievement_popup_a_icon");
            lbAchiveName = panelTrans.FindComponent<UILabel>("achievement_popup_win3matches33");

            rootAnchor = panelTrans.GetComponent<UIAnchor>();

        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);

            AchievementBean achiveBean = (AchievementBean)parms[0];

            lbAchiveName.text = achiveBean.name;
            iconAchiveType.spriteName = achiveBean.icon;

            // A new popup shown during an earlier one's countdown stops that delayed fade and
            // removes any running alpha tween. It then resets alpha to 1, so the new banner starts
            // fully visible.
            if (task != null)
            {
                task.Stop();
            }

            panel.gameObject.RemoveComponent<TweenAlpha>();
            panel.alpha = 1;

            rootAnchor.AnchorTween(new Vector2(0, 0.15f), Vector2.zero, 0.8f, () =>
            {
                task = Handler.Instance.ExecDelay(1.5f, () =>
                {
                    panel.TweenPanelAlpha(1, 0, 1, UITweener.Style.Once, true);
                });
            }, NguiExtensions.DeActiveType.None);

        }
    }
}
