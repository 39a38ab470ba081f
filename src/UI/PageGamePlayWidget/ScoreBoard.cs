/*
 * Shows the between-round score and moves on to the next round. ShowRound hides the clinch UI and
 * shows the board with the point counts from before the latest round. A coroutine then updates the
 * labels to the current counts and, after a pause, either continues at once when ads are off or
 * shows the skip page and an ad. GoNextRound is reached through the skip page's NextStep or the
 * full-screen closed event. It closes the skip page, hides the board, resets the game context and
 * calls ShowGirl with the current round.
 */
using Game;
using System.Collections;
using UI.DALMEDOR;
using UnityEngine;
using jalriNor.Async;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;

namespace UI.PageGamePlayWidget
{
    public class ScoreBoard : brinenor.ui.IWidget
    {


        Transform gp;

        UILabel lbWinNum;
        UILabel lbLoseNum;

        public ScoreBoard(Transform gp)
        {
            this.gp = gp;
            lbWinNum = gp.FindComponent<UILabel>("winlose_win/winlose_num");
            lbLoseNum = gp.FindComponent<UILabel>("winlose_lost/winlose_num");
        }

        public void ShowRound()
        {
            EventDelegate.AddWithClear(UnityHandler.Instance.onFullScreenClosed,OnAdClose);

            brinenor.ui.PageManager.Instance.GetPage<PageGamePlay>().HideClinchUI();
            GameObjectHelper.UIShow(gp);

            // The winner's point is already counted, so one is taken from that side; after a
            // player win at player 2, enemy 1, the board first shows 01 to 01.
            if (GlobalData.Instance.IsPlayerWin)
            {
                lbWinNum.text = Format(GlobalData.Instance.playerPoint - 1);
                lbLoseNum.text = Format(GlobalData.Instance.enemyPoint);
            }
            else
            {
                lbWinNum.text = Format(GlobalData.Instance.playerPoint);
                lbLoseNum.text = Format(GlobalData.Instance.enemyPoint - 1);
            }
            Handler.Instance.StartCoroutineWrapper(ShowNewPointsThenContinue());
        }

        void OnAdClose( )
        {
            // Clearing the handlers stops later full-screen closes from advancing rounds again.
            UnityHandler.Instance.onFullScreenClosed.Clear();

            GoNextRound();
        }

        string Format(int val)
        {
            // D2 pads to two digits, so 3 becomes 03.
            return string.Format("{0:D2}", val);
        }

        IEnumerator ShowNewPointsThenContinue()
        {
            yield return new WaitForRealSeconds(1f);
            lbWinNum.text = Format(GlobalData.Instance.playerPoint);
            lbLoseNum.text = Format(GlobalData.Instance.enemyPoint);

            yield return new WaitForRealSeconds(1.5f);
     
            if (BFModel.IsAdFree)
            {
                GoNextRound();
            }
            else
            {
                PageSkip pageSkip = brinenor.ui.PageManager.Instance.GetPage<PageSkip>();
                pageSkip.ShowRoundContinue();

                pageSkip.NextStep = () =>
                {
                    GoNextRound();
                };

                DoodlePlatform.ShowAds();
            }
        }

        void GoNextRound()
        {
            PageSkip pageSkip = brinenor.ui.PageManager.Instance.GetPage<PageSkip>();
            pageSkip.NextStep = null;
            pageSkip.Close();
            GameObjectHelper.UIHide(gp);
            GameContext.Instance.Reset();
            ShowGirl.Instance.Go(GlobalData.Instance.curRound);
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
        }
    }
}
