/*
 * Shows the result page after a match: the first Show settles the match, and every Show fills in
 * the title, the score and the reward. Settling plays a win or defeat voice, then either pays the
 * quick-play silver reward or, in career mode, records the bout, simulates the chapter's other
 * bouts and advances the level. Continue sends quick play back to the main scene and career to the
 * ladder page.
 */
using Database;
using Game;
using UnityEngine;
using brinenor.scene;
using brinenor.ui;
using jalriNor.Unity;

namespace UI.DALMEDOR
{
    /// <summary>
    /// 结算页：胜负、奖励、生涯进度；继续回到快速比赛或排行榜
    /// </summary>
    public class PageWinLose : AbsFullScreenPage
    {
        /// <summary>
        /// 排行榜里玩家自己的uid
        /// </summary>
        public const string PlayerUID = "playerUID_playerUID";

        private UILabel lbTitle;
        private UILabel lbScore;
        private UILabel lbReward;
        private Transform gpReward;

        /// <summary>
        /// Guards Settle, so a repeated Show pays no second reward and records no second result.
        /// </summary>
        private bool isSettled;
        private bool isWin;
        /// <summary>
        /// Stays 0 after a loss and in career mode, and then the reward group is hidden instead of
        /// filled.
        /// </summary>
        private int reward;

        public PageWinLose()
            : base(UILife.Local, false, "winlosepanel")
        {
        }

        public override AbsPage LastPage
        {
            get { return null; }
        }

        protected override void Initiate()
        {
            lbTitle = panelTrans.FindComponent<UILabel>("winlose_title");
            lbScore = panelTrans.FindComponent<UILabel>("winlose_score");
            gpReward = panelTrans.Find("winlose_reward");
            lbReward = gpReward.FindComponent<UILabel>("winlose_reward_num");
            InitButton("winlose_continue", BtnContinue);
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            if (!isSettled)
            {
                Settle();
                isSettled = true;
            }

            PageManager.Instance.Show<PageTopBar>(BackType.HomePage, false);

            GlobalData data = GlobalData.Instance;
            lbTitle.text = isWin ? "YOU WIN" : "YOU LOSE";
            lbScore.text = string.Format("{0} : {1}", data.playerPoint, data.enemyPoint);
            if (reward > 0)
            {
                lbReward.text = string.Format("+{0}", reward);
            }
            else
            {
                gpReward.UIHide();
            }
        }

        /// <summary>
        /// 一场比赛只结算一次：快速比赛赢了得银币；生涯胜负都记入排行榜并进入下一关
        /// </summary>
        private void Settle()
        {
            GlobalData data = GlobalData.Instance;
            isWin = data.IsPlayerWin;
            BFTemp.IsBalance = true;
            SoundManager.Instance.Play(isWin ? R.Sound.v_win : R.Sound.v_defect);

            if (BFTemp.IsQuickPlay)
            {
                if (isWin)
                {
                    // The silver paid depends on the rank of the chosen enemy, looked up in the
                    // quick-play reward config.
                    reward = SdConfig.Instance.quickPlayReward.getReward(data.enemyChooseBean.GetRankOfPlayer());
                    BFController.Instance.ChangeSilver(reward);
                }
            }
            else
            {
                int chapter = BFTemp.ChapterChoose;
                BattleBean battle = new BattleBean();
                battle.player_1 = PlayerUID;
                battle.player_2 = data.enemyChooseBean.uid;
                // Result 1 is a player win and 2 a loss, with player_1 always the player's own
                // leaderboard uid.
                battle.result = isWin ? 1 : 2;
                BFCareer.RecordResult(chapter, battle);
                BFCareer.SimulateOtherRecord(chapter, battle.player_1, battle.player_2);
                BFCareer.ForwardLevel(chapter);
            }
        }

        private void BtnContinue()
        {
            if (BFTemp.IsQuickPlay)
            {
                BFTemp.BackFromGame = BFTemp.BackFromGameMode.QuickPlay;
                SceneSwitcher.Instance.EnterScene(SceneName.Main);
            }
            else
            {
                // Career stays in this scene and opens the ladder in its after-match mode, while
                // quick play leaves for the main scene.
                PageManager.Instance.Show<PageLadder>(PageLadder.PageLadderShowMode.FromBalance);
            }
        }
    }
}
