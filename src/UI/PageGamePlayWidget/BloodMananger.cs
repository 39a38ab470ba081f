/*
 * Shows the blood overlay while the player's remaining HP is below 30% and the game is not over,
 * and hides it whenever the page is shown.
 */
using Game;
using UnityEngine;
using brinenor.ui;
using jalriNor.Unity;

namespace UI.PageGamePlayWidget
{
    /// <summary>
    /// 玩家血量低时屏幕边缘的血迹
    /// </summary>
    public class BloodMananger : IWidget
    {
        const float LowHP = 0.3f;

        Transform gp;

        public BloodMananger(Transform gp)
        {
            this.gp = gp;
        }

        public void OnPageShow()
        {
            GameObjectHelper.UIHide(gp);
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
            var health = GameContext.Instance.context1.playerHealth;
            bool low = health != null && health.RemainPercentHP < LowHP && !GameLoop.Instance.isGameOver;
            // Toggles only when the wanted state differs, so the recursive activation is not
            // redone every frame; a missing health counts as not low.
            if (low != gp.gameObject.activeSelf)
            {
                gp.gameObject.SetActiveRecursively(low);
            }
        }
    }
}
