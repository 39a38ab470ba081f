/*
 * A page widget around one transform that is hidden whenever the page shows, through Close. Page
 * close and the per-frame update do nothing.
 */
using UnityEngine;
using brinenor.ui;

namespace UI.PageGamePlayWidget
{
    /// <summary>
    /// 地面防守按钮
    /// </summary>
    public class BtnGroundDefence : IWidget
    {
        Transform gp;

        public BtnGroundDefence(Transform gp)
        {
            this.gp = gp;
        }

        public void Close()
        {
            GameObjectHelper.UIHide(gp);
        }

        public void OnPageShow()
        {
            Close();
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
        }
    }
}
