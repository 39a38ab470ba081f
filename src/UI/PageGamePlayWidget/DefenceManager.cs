/*
 * Holds the player's guard while the defence button is pressed and drops it on release, and shows
 * the button only in a started game outside a QTE.
 */
using Game;
using UnityEngine;
using brinenor.ui;
using jalriNor.Unity;

namespace UI.PageGamePlayWidget
{
    /// <summary>
    /// 防守按钮：按下防守，松开解除
    /// </summary>
    public class DefenceManager : IWidget
    {
        GameObject btnDefence;

        bool pressed;

        public DefenceManager(Transform panel)
        {
            btnDefence = panel.Find("gameplay_defence").gameObject;
            UIEventListener.Get(btnDefence).onPress = OnPressDefence;
        }

        void OnPressDefence(GameObject go, bool state)
        {
            // Kept so that closing the page can release a guard that is still held.
            pressed = state;
            GameContext.Instance.context1.playerController.BtnDefence(state);
        }

        public void ShowBtnDefence()
        {
            GameObjectHelper.UIShow(btnDefence);
        }

        public void OnPageShow()
        {
            if (GameContext.Instance.isQTE || !GameLoop.Instance.isGameStart)
            {
                OnPageClose();
            }
            else
            {
                ShowBtnDefence();
            }
        }

        public void OnPageClose()
        {
            // A hidden button sends no release, so a held guard is dropped here before hiding.
            if (pressed)
            {
                OnPressDefence(btnDefence, false);
            }
            GameObjectHelper.UIHide(btnDefence);
        }

        public void Update()
        {
        }
    }
}
