/*
 * Plays the start-of-round sequence. RoundReady321Fight shows the round banner with its number,
 * plays its two anchor tweens and queues the round sounds. When the background tween finishes,
 * Ready321Fight counts 3, 2, 1 and then shows the fight label. Once that schedule completes, it
 * hides the sequence, starts the bell and background music, and calls GameLoop.StartFistHello.
 */
using Config;
using Game;
using UI.DALMEDOR;
using UnityEngine;
using Util;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.PageGamePlayWidget
{
    internal class Round321Fight : brinenor.ui.IWidget
    {
        GameObject[] numbers = new GameObject[3];

        Transform gpNumber;
        Transform gpRound;

        TweenAnchor tweenBg;
        TweenAnchor tweenNum;

        GameObject lbFight;
        UILabel lbRound;

        public Round321Fight(Transform panel)
        {
            gpNumber = panel.Find("gameplay_time");
            gpRound = panel.Find("gameplay_round");
            lbRound = gpRound.FindComponent<UILabel>("round_num");
            tweenBg = gpRound.FindComponent<TweenAnchor>("round_bg");
            tweenNum = gpRound.FindComponent<TweenAnchor>("round_num");

            lbFight = panel.Find("gameplay_fight").gameObject;

            // numbers[0] holds gameplay_1, so index i is the digit i + 1.
            for (int i = 0; i < 3; i++)
            {
                numbers[i] = gpNumber.Find(string.Format("gameplay_{0}", i + 1)).gameObject;
            }
        }

        public void Hide()
        {
            gpNumber.gameObject.SetActiveRecursively(false);
            GameObjectHelper.UIHide(lbFight);
        }

        public void OnPageShow()
        {
            Hide();
            GameObjectHelper.UIHide(gpRound);
        }

        public void RoundReady321Fight()
        {
            GameObjectHelper.UIShow(gpRound);

            tweenBg.ResetToBeginning();
            tweenNum.ResetToBeginning();
            tweenBg.Play();
            tweenNum.Play();

            // curRound is zero-based here, so round index 0 displays as ROUND 1.
            lbRound.text = string.Format("ROUND {0}", GlobalData.Instance.curRound + 1);

            Handler.Instance.ExecDelay(1, () =>
            {
                SoundManager.Instance.Play("sfx/fx_round");
            });

            Handler.Instance.ExecDelay(1.5f, () =>
           {
               SoundManager.Instance.Play(R.Sound.Number(GlobalData.Instance.curRound + 1));
           });

            // AddWithClear drops any earlier handler, so repeated rounds do not stack countdowns.
            EventDelegate.AddWithClear(tweenBg.onFinished, Ready321Fight);
        }

        void Ready321Fight()
        {
            
            SoundManager.Instance.Play("sfx/fx_cheer1");

            // The callback receives tick indices: ticks 0 to 2 show and voice 3, 2, 1, since 2 -
            // curTime picks numbers[2] first; tick 3 shows the fight label.
            TimeHandler.Instance.Call<PageGamePlay>().Schedule(0.8f, 4, (int curTime, int totTime) =>
            {
                // Each tick first hides the previous digit and label, so only one shows at a time.
                Hide();
                if (curTime < 3)
                {
                    gpNumber.active = true;
                    numbers[2 - curTime].active = true;
                    SoundManager.Instance.Play(R.Sound.Number(3 - curTime));
                }
                else
                {
                    GameObjectHelper.UIShow(lbFight);
                    SoundManager.Instance.Play("sfx/v_fight");
                }
            }, null, () =>
            {
                SoundManager.Instance.StopLoop( );
                SoundManager.Instance.Play("sfx/fx_bell_start");
                Hide();

                PlayingBgMusic.Instance.Play();
                //执行完毕隐藏UI 

                SoundManager.Instance.TurnBgMusic(true);

                GameLoop.Instance.StartFistHello();
            });
        }



        public void OnPageClose()
        {
        }

        public void Update()
        {
        }
    }
}
