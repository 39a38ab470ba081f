/*
 * A page widget around one transform that is hidden whenever the page shows, through Cancle. Page
 * close and the per-frame update do nothing.
 */
using UnityEngine;
using brinenor.ui;

namespace UI.PageGamePlayWidget
{
    /// <summary>
    /// 地面缠斗的计时
    /// </summary>
    public class ClinchTimeManager : IWidget
    {
        Transform gp;

        public ClinchTimeManager(Transform gp)
        {
            this.gp = gp;
        }

        public void Cancle()
        {
            GameObjectHelper.UIHide(gp);
        }

        public void OnPageShow()
        {
            Cancle();
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
        }
    }
}
