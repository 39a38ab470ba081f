/*
 * Debug widget with two buttons that force a player win or loss through BFController. Both buttons
 * stay hidden unless Release.debugWinLose is set, and they are shown only by GameStart.
 */
using Game;
using brinenor.ui;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Unity;

namespace UI.DALMEDOR
{
    public class DebugWinLose : IWidget
    {
        private UIButton win;
        private UIButton lose;

        public DebugWinLose(Transform root)
        {
            win = GameObjectHelper.AddButtonScriptInChild(root, "btn_win", BtnWin, GameObjectHelper.BtnType.Normal,false);
            lose = GameObjectHelper.AddButtonScriptInChild(root, "btn_lose", BtnLose, GameObjectHelper.BtnType.Normal,false);
        }

        private void BtnLose()
        {
            BFController.DebugPlayerLose();
        }

        private void BtnWin()
        {
            BFController.DebugPlayerWin();
        }

        public void OnPageShow()
        {
            // Hides both buttons unless a game is running and the debug flag is on. In that case
            // it leaves their visibility as it is, so showing them is left to GameStart.
            if (GameLoop.Instance.isGameStart == false || Release.debugWinLose == false)
            {
                GameObjectHelper.UIHide(win.transform);
                GameObjectHelper.UIHide(lose.transform);
            }
        }

        public void GameStart()
        {
            // Shows the buttons only when the flag is on. With the flag off they keep the hidden
            // state that OnPageShow gave them.
            if (Release.debugWinLose)
            {
                GameObjectHelper.UIShow(win.transform);
                GameObjectHelper.UIShow(lose.transform);
            }
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
        }
    }
}
