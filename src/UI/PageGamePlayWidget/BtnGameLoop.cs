/*
 * Counts the round's time down on the gameplay label and pauses the game when the label is tapped.
 * The count runs only after Start, until Reset or TimeOut; at zero it stops itself and tells the
 * judge that the round timed out.
 */
using Game;
using UI.DALMEDOR;
using UnityEngine;
using brinenor.ui;
using jalriNor.Unity;

namespace UI.PageGamePlayWidget
{
    /// <summary>
    /// 回合倒计时，点击暂停
    /// </summary>
    public class BtnGameLoop : IWidget
    {
        UILabel lbTime;

        bool running;

        float remainSec;

        public BtnGameLoop(Transform panel)
        {
            lbTime = panel.FindComponent<UILabel>("gameplay_time_count/lb_time");
            panel.AddButtonScriptInChild("gameplay_time_count", BtnPause, GameObjectHelper.BtnType.None);
            Reset();
        }

        void BtnPause()
        {
            // Pausing is allowed only in a started, unfinished game whose pause dialog is not
            // already up.
            if (GameLoop.Instance.isGameStart && !GameLoop.Instance.isGameOver
                && !PageManager.Instance.GetPage<DialogPause>().IsShow)
            {
                PageManager.Instance.Pause(DialogPause.PauseType.InGame);
            }
        }

        public void Start()
        {
            running = true;
        }

        public void Reset()
        {
            running = false;
            remainSec = GlobalData.Instance.roundDurationSec;
            Refresh();
        }

        public void TimeOut()
        {
            running = false;
            remainSec = 0;
            Refresh();
        }

        void Refresh()
        {
            // Rounds up, so 0.2 s left still reads 1.
            lbTime.text = Mathf.CeilToInt(remainSec).ToString();
        }

        public void OnPageShow()
        {
            Refresh();
        }

        public void OnPageClose()
        {
        }

        public void Update()
        {
            if (!running)
            {
                return;
            }
            remainSec -= Time.deltaTime;
            if (remainSec <= 0)
            {
                // TimeOut clears running first, so the judge is told only once.
                TimeOut();
                GameJudge.Instance.TimeOut();
            }
            else
            {
                Refresh();
            }
        }
    }
}
