/*
 * Checks what the win/lose page settles when it is shown after a fight. Career results move the
 * chapter's level on and write the leaderboard. A season ended in second place pays that place's
 * reward and leaves the next chapter locked. A quick-play win pays silver by the enemy's rank.
 * Each fight is set up by writing BFTemp's mode and chapter, resetting GlobalData's round data and
 * giving one side two points before PageWinLose is shown. The tests then tap the page's buttons to
 * see where each result continues.
 */
using System.Linq;
using brinenor.scene;
using Database;
using Game;
using jalriNor.Unity;
using UI.DALMEDOR;
using Xunit;

namespace Tests
{
    public class ResultPageTests : PageTest
    {
        /// <summary>
        /// The shared GlobalData instance holds the fight state, such as the points and the chosen
        /// enemy, that PageWinLose reads when shown.
        /// </summary>
        readonly GlobalData data;

        public ResultPageTests()
        {
            data = GlobalData.Instance;
        }

        /// A career fight against the chapter's first fighter, won or lost two rounds to none.
        PageWinLose CareerFight(bool win)
        {
            // Quick play off and chapter 1 chosen make the page settle the fight as a career
            // fight.
            BFTemp.IsQuickPlay = false;
            BFTemp.ChapterChoose = 1;
            // The level bean supplies the rounds, the time and the enemy id that ResetLevelData
            // takes. The enemy's PlayerBean is looked up in BFCareer by that id.
            LevelBean level = config.shLevel.GetCurrentLevelBean(1);
            data.ResetLevelData(level.round, level.time, BFCareer.GetPlayerBean(level.player));
            // Two points to one side and none to the other gives the two-rounds-to-none result.
            if (win) data.playerPoint = 2; else data.enemyPoint = 2;
            return manager.Show<PageWinLose>();
        }

        static string Text(PageWinLose page, string path)
        {
            // Reads the text of the UILabel found at the path under the page's panel.
            return page.panelTrans.FindComponent<UILabel>(path).text;
        }

        [Fact]
        public void CareerWinMovesTheLevelOnAndRecordsTheLeaderboard()
        {
            string enemy = config.shLevel.GetCurrentLevelBean(1).player;
            PageWinLose page = CareerFight(true);

            Assert.Equal("YOU WIN", Text(page, "winlose_title"));
            // One fight moves the chapter's level index from 0 to 1.
            Assert.Equal(1, BFCareer.GetChapterCurIdx(1));
            var rank = BFCareer.GetRank(1);
            // The player and the beaten enemy each get exactly one result on the chapter's
            // leaderboard.
            Assert.Equal(1, rank.Single(r => r.isPlayer).win);
            Assert.Equal(1, rank.Single(r => r.uid == enemy).lose);
            // the other fighters played their rounds too: all but the two had a result
            Assert.Equal(rank.Count - 2, rank.Where(r => !r.isPlayer && r.uid != enemy).Sum(r => r.win + r.lose));
            // shown again (back from a page opened on it): settled once only
            manager.Show<PageLadder>(PageLadder.PageLadderShowMode.FromBalance);
            // Showing the page a second time leaves the level index and the win count unchanged,
            // so the result is settled once per fight.
            manager.Show<PageWinLose>();
            Assert.Equal(1, BFCareer.GetChapterCurIdx(1));
            Assert.Equal(1, BFCareer.GetRank(1).Single(r => r.isPlayer).win);
        }

        [Fact]
        public void CareerLossCountsOnTheLeaderboardMovesTheLevelOnAndContinuesToTheLeaderboard()
        {
            string enemy = config.shLevel.GetCurrentLevelBean(1).player;
            PageWinLose page = CareerFight(false);

            Assert.Equal("YOU LOSE", Text(page, "winlose_title"));
            // A loss hides the reward row.
            Assert.False(page.panelTrans.Find("winlose_reward").gameObject.activeSelf);
            // A loss still moves the level on, just as a win does.
            Assert.Equal(1, BFCareer.GetChapterCurIdx(1));
            var rank = BFCareer.GetRank(1);
            Assert.Equal(1, rank.Single(r => r.isPlayer).lose);
            Assert.Equal(0, rank.Single(r => r.isPlayer).win);
            Assert.Equal(1, rank.Single(r => r.uid == enemy).win);

            // Continue hides the win/lose page and makes the ladder current, with its button
            // reading NEXT ROUND.
            Tap(page, "winlose_continue");
            PageLadder ladder = manager.GetPage<PageLadder>();
            Assert.Same(ladder, manager.CurrentPage);
            Assert.Equal("NEXT\nROUND", ladder.panelTrans.FindComponent<UILabel>("leaderboard_right/leaderboard_red/leaderboard_next").text);
            Assert.False(page.IsShow);
        }

        [Fact]
        public void ALeagueSeasonEndingInSecondPlacePaysThatPlacesRewardAndStaysLocked()
        {
            // The index is put on the chapter's last level so that this fight ends the season.
            BFCareer.SetChapterCurIdx(1, BFCareer.GetChapterLevelNum(1) - 1);
            string enemy = config.shLevel.GetCurrentLevelBean(1).player;
            // A rival given ten wins stays ahead, so the player finishes second even after winning
            // this fight.
            BFCareer.GetRank(1).First(r => !r.isPlayer && r.uid != enemy).win = 10;
            CareerFight(true);

            Assert.Equal(2, BFCareer.GetPlayerRank(1));
            Assert.False(BFCareer.IsChapterPass(1));
            Assert.False(BFCareer.IsChapterUnlock(2));
            // Second place leaves the chapter unpassed and chapter 2 locked, and the level index
            // starts again at 0.
            Assert.Equal(0, BFCareer.GetChapterCurIdx(1));
            // the card's reward button pays the second place
            int gold = BFWealth.Gold;
            PageCareer career = manager.Show<PageCareer>();
            // The first card's reward shows 20 gold for second place, and tapping its button adds
            // exactly that amount.
            Assert.Equal("X 20", career.panelTrans.FindComponent<UILabel>("Scroll View/Table/00/item/reward/gold_num").text);
            Tap(career, "Scroll View/Table/00/item/reward/btn_reward");
            Assert.Equal(gold + 20, BFWealth.Gold);
        }

        [Fact]
        public void QuickPlayWinPaysSilverByTheEnemysRankAndContinuesToTheMenu()
        {
            int silver = BFWealth.Silver;
            // The random enemy is set into data.enemyChooseBean. The reward is read by that
            // enemy's rank before the page is shown, because showing the page pays it.
            PageQuickPlay.SetQuickPlayRandomEnemy();
            data.playerPoint = 2;
            int reward = config.quickPlayReward.getReward(data.enemyChooseBean.GetRankOfPlayer());
            PageWinLose page = manager.Show<PageWinLose>();

            Assert.Equal(silver + reward, BFWealth.Silver);
            Assert.Equal("+" + reward, Text(page, "winlose_reward/winlose_reward_num"));
            // Quick play moves no career level.
            Assert.Equal(0, BFCareer.GetChapterCurIdx(BFTemp.ChapterChoose));
            // the top bar in its win/lose mode: home, no player card
            brinenor.ui.PageTopBar bar = manager.GetPage<brinenor.ui.PageTopBar>();
            Assert.True(bar.IsShow);
            Assert.False(bar.panelTrans.Find("main_flag").gameObject.activeSelf);

            Tap(page, "winlose_continue");
            // Continue records quick play as the mode the game is left from and switches to the
            // Main scene.
            Assert.Equal(BFTemp.BackFromGameMode.QuickPlay, BFTemp.BackFromGame);
            Assert.Equal(SceneName.Main, SceneSwitcher.Instance.currentScene);
        }
    }
}
