/*
 * Runs real fights in the Playing scene built by Host.Scenes.Build, driven frame by frame through
 * EngineLoop. EnterFight resets the level data, enters the scene and waits for the round to start.
 * Face, called after it, switches both AIs off, waits for both fighters to be Ready and puts the
 * opponent 1.5 units in front of the player in a chosen state, and Jab then measures the health
 * one jab takes. Player1 and Enemy read GameContext on every access, so they follow whichever
 * scene is current. TakeDown enters the fight itself, so tests that use it do not call EnterFight.
 */
using brinenor.scene;
using Database;
using Game;
using jalriNor.Unity;
using Player;
using player;
using playerstate;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// The Playing scene entered as the game does, with the two real fighters: the player (context1) and the opponent.
    public class FightTests : PageTest
    {
        /// <summary>
        /// Read on each access rather than stored, so a scene switch or a new round is followed.
        /// </summary>
        static PlayerContext Player1 { get { return GameContext.Instance.context1; } }
        static PlayerContext Enemy { get { return GameContext.Instance.context2; } }

        /// Enters the fight from the menu's quick play and runs to the bell: the round begins.
        void EnterFight(int rounds = 1, int seconds = 60)
        {
            BFTutorial.Finish();
            EngineLoop.SceneBuilder = Host.Scenes.Build;
            // Sets the round count, the seconds per round and the opponent's row p01 of the player
            // sheet.
            GlobalData.Instance.ResetLevelData(rounds, seconds, config.shPlayer.GetBean("p01"));
            SceneSwitcher.Instance.EnterScene(SceneName.Play);
            // Up to 60 seconds of frames; the test fails if the round has not begun by then.
            Assert.True(RunUntil(() => GameLoop.Instance.isGameStart, 60));
        }

        /// Both AIs off and the fighters a blow apart, the opponent in the given state.
        void Face(PlayerState enemyState)
        {
            // With both AIs off only the test moves the fighters.
            GameContext.Instance.AIPlayer.on = GameContext.Instance.AIEnemy.on = false;
            // The result is not checked: after three seconds the placing goes ahead whether or not
            // both are Ready.
            RunUntil(() => Player1.CurrentStateKey == PlayerState.Ready && Enemy.CurrentStateKey == PlayerState.Ready, 3);
            // 1.5 units along the player's facing is within a jab's reach; one test below moves
            // the opponent to 3 units to be out of it.
            Enemy.transform.position = Player1.transform.position + Player1.transform.forward * 1.5f;
            Enemy.stateSystem.machine.ChangeState(enemyState);
        }

        /// The player's jab, run until it has landed or missed.
        int Jab()
        {
            // Health before the jab; the difference afterwards is the damage, 0 on a miss or a
            // dodge.
            int hp = Enemy.playerHealth.CurrentHealth;
            // A refused input fails the test here rather than counting as a miss.
            Assert.True(Player1.playerController.Input(InputSignal.Attack, AnimParam.attack_jab_left));
            // 0.7 seconds lets the jab land or miss before health is read again.
            EngineLoop.Run(0.7f);
            return hp - Enemy.playerHealth.CurrentHealth;
        }

        [Fact]
        public void InputIsRefusedBeforeTheRoundWhenItsQueueIsFullOrFiltered()
        {
            EnterFight();
            // Before the bell, input is refused.
            GameLoop.Instance.isGameStart = false;
            Assert.False(Player1.playerController.Input(InputSignal.Attack, AnimParam.attack_jab_left));
            GameLoop.Instance.isGameStart = true;
            Assert.True(Player1.playerController.Input(InputSignal.Attack, AnimParam.attack_jab_left));
            // A second attack straight after the first is refused while the jab is still queued.
            Assert.False(Player1.playerController.Input(InputSignal.Attack, AnimParam.attack_hook_left));
            EngineLoop.Frame();
            // With the filter set to Defence, an attack is refused and only Defence gets through.
            Player1.playerController.filterInput = InputSignal.Defence;
            Assert.False(Player1.playerController.Input(InputSignal.Attack, AnimParam.attack_jab_left));
            Assert.True(Player1.playerController.Input(InputSignal.Defence));
        }

        [Fact]
        public void AJabInReachHurtsTheGuardLetsAFifthThroughAndADodgeMisses()
        {
            EnterFight();
            Face(PlayerState.Ready);
            // The damage an unguarded jab does, as the jab's upgrade row sets it, rounded to whole
            // health.
            int harm = Mathf.RoundToInt(Player1.playerSkills.GetUpgradeBean(AnimParam.attack_jab_left).harm);
            Assert.Equal(harm, Jab());

            Face(PlayerState.Defence);
            // A guarded jab does harm × GuardFactor rounded, never less than 1: if the factor is
            // 0.2, harm 12 gives 2.4 → 2 and harm 2 gives 0.4 → 0, raised to 1.
            Assert.Equal(Mathf.Max(1, Mathf.RoundToInt(harm * MatchFightCallback.GuardFactor)), Jab());

            Face(PlayerState.Dodge);
            Assert.Equal(0, Jab());
            // A dodge takes no damage and is marked on the opponent as a successful dodge.
            Assert.True(Enemy.isPlayerDodgeSuccess);

            Face(PlayerState.Ready);
            // Moved to 3 units after Face, out of reach, the jab misses.
            Enemy.transform.position = Player1.transform.position + Player1.transform.forward * 3f;
            Assert.Equal(0, Jab());
        }

        [Fact]
        public void SwipesThrowHooksUppercutsAndKicksOrDodge()
        {
            EnterFight();
            Face(PlayerState.Ready);
            // Each swipe goes through the host's command as a player's gesture would; 1.2 s
            // between them lets the previous attack finish so the next one is taken.
            Host.Program.Run("swipe right");
            Assert.Equal(PlayerState.Attacking, Player1.CurrentStateKey);
            Assert.StartsWith("attack_hook_", Player1.lastAttackAction);
            EngineLoop.Run(1.2f);
            Host.Program.Run("swipe up");
            Assert.StartsWith("attack_uppercut_", Player1.lastAttackAction);
            EngineLoop.Run(1.2f);
            Host.Program.Run("swipe down");
            Assert.StartsWith("attack_upperkick_", Player1.lastAttackAction);
            EngineLoop.Run(1.2f);
            Host.Program.Run("swipe left");
            Assert.Equal(PlayerState.Dodge, Player1.CurrentStateKey);
        }

        [Fact]
        public void AKnockOutWinsTheRoundThroughTheJudgeThenTheNextCountsDownFromThreeTheAIForgetsAndTheTapHurts()
        {
            // Three rounds, so the end of the first leads on to a second.
            EnterFight(3);
            Face(PlayerState.Ready);
            Jab();
            // Health 1 makes the second jab the knock-out; the first has already counted a hit on
            // the opponent's strategy.
            Enemy.playerHealth.CurrentHealth = 1;
            Jab();
            Assert.True(Enemy.strategy.hittedNum > 0);
            Assert.True(GameLoop.Instance.isGameOver);
            // curRound goes from 0 to 1 when the first round is closed, with the point to the
            // player.
            Assert.True(RunUntil(() => GlobalData.Instance.curRound == 1, 5));
            Assert.Equal(1, GlobalData.Instance.playerPoint);
            Assert.Equal(0, GlobalData.Instance.enemyPoint);
            Assert.True(RunUntil(() => manager.GetPage<UI.DALMEDOR.PageSkip>().IsShow, 15));
            Tap(manager.GetPage<UI.DALMEDOR.PageSkip>(), "lb_tap_continue");
            GameObject three = manager.GetPage<UI.DALMEDOR.PageGamePlay>().panelTrans.Find("gameplay_time/gameplay_3").gameObject;
            Assert.True(RunUntil(() => three.activeInHierarchy, 20));
            Assert.True(RunUntil(() => GameLoop.Instance.isGameStart, 10));
            // In the new round the opponent's count of hits taken starts again at 0.
            Assert.Equal(0, Enemy.strategy.hittedNum);
            Face(PlayerState.Ready);
            int hp = Enemy.playerHealth.CurrentHealth;
            // A plain tap on the screen attacks and takes health.
            FingerGestureInput.Instance.BtnTap();
            EngineLoop.Run(0.7f);
            Assert.True(Enemy.playerHealth.CurrentHealth < hp);
        }

        [Fact]
        public void ATimeOutGoesToTheHigherShareOfHealthAndContinuingBringsTheRoundGirlAndTheNextRoundAtFullHealth()
        {
            // Three rounds of five seconds each.
            EnterFight(3, 5);
            GameContext.Instance.AIPlayer.on = GameContext.Instance.AIEnemy.on = false;
            Player1.playerHealth.CurrentHealth = Player1.playerBean.health / 2;
            // Health is compared as a share of each fighter's maximum: the player has at most
            // half, the opponent half plus 10, e.g. 110 of 200 = 0.55 against 0.5, so the opponent
            // takes the round.
            Enemy.playerHealth.CurrentHealth = Enemy.playerBean.health / 2 + 10;
            Assert.True(RunUntil(() => GameJudge.Instance.isTimeout, 10));
            Assert.True(RunUntil(() => GlobalData.Instance.curRound == 1, 5));
            Assert.Equal(0, GlobalData.Instance.playerPoint);
            Assert.Equal(1, GlobalData.Instance.enemyPoint);
            Assert.True(RunUntil(() => manager.GetPage<UI.DALMEDOR.PageSkip>().IsShow, 10));
            Tap(manager.GetPage<UI.DALMEDOR.PageSkip>(), "lb_tap_continue");
            // Straight after continuing, the round girl is still on.
            Assert.False(ShowGirl.Instance.isEnd);
            Assert.True(RunUntil(() => GameLoop.Instance.isGameStart, 20));
            // The next round starts the player on full health again.
            Assert.Equal(Player1.playerBean.health, Player1.playerHealth.CurrentHealth);
            Assert.Equal("ROUND 2", manager.GetPage<UI.DALMEDOR.PageGamePlay>().panelTrans.Find("gameplay_round/round_num").GetComponent<UILabel>().text);
        }

        [Fact]
        public void MpChargesTheSkillSlotsAndASlotReleasesItsSkill()
        {
            EnterFight();
            Face(PlayerState.Ready);
            // Slot 0 holds ragepunch_1 and slot 1 clinch_1.
            Player1.playerSkills.InitSkill(new[] { "ragepunch_1", "clinch_1" });
            // With no MP the slot cannot be released.
            Assert.False(Player1.playerSkills.ReleaseSkill(0));
            int cost = Player1.playerSkills.slots[0].bean.cost_mp;
            // MP is added one point at a time up to the skill's cost.
            for (int i = 0; i < cost; i++) Player1.playerHealth.AddMP(1);
            Assert.True(Player1.playerSkills.slots[0].IsReleasable);
            Assert.True(Player1.playerSkills.ReleaseSkill(0));
            // Releasing spends the charge, so the slot is no longer releasable.
            Assert.False(Player1.playerSkills.slots[0].IsReleasable);
            // The state changes on the next frame, not at the call.
            EngineLoop.Frame();
            Assert.Equal(PlayerState.RagePunch, Player1.CurrentStateKey);
        }

        [Fact]
        public void TheGuardAndSkillButtonsShowWhenTheRoundBegins()
        {
            EnterFight();
            Transform panel = manager.GetPage<UI.DALMEDOR.PageGamePlay>().panelTrans;
            Assert.True(panel.Find("gameplay_defence").gameObject.activeInHierarchy);
            Assert.True(panel.Find("gameplay_skill/gameplay_skill_1/gameplay_skill_active").gameObject.activeInHierarchy);
        }

        [Fact]
        public void ALeapMovesTheFighterByItsRowOfTheMoveSheet()
        {
            EnterFight();
            Face(PlayerState.Ready);
            Vector3 from = Player1.transform.position;
            Assert.True(Player1.playerController.Input(InputSignal.Leap, PlayerDirection.BACK));
            Assert.True(RunUntil(() => Player1.CurrentStateKey == PlayerState.Leap, 1));
            Assert.True(RunUntil(() => Player1.CurrentStateKey == PlayerState.Ready, 3));
            // The leap back covers 0.8 units, compared to two decimal places.
            Assert.Equal(0.8f, (from - Player1.transform.position).magnitude, 2);
        }

        [Fact]
        public void TheOpponentsTakedownIsEscapedByATapInTheZoneThatShows()
        {
            EnterFight();
            Face(PlayerState.Ready);
            Transform qte = manager.GetPage<UI.DALMEDOR.PageGamePlay>().panelTrans.Find("ground_struggle");
            // The opponent's event opens the struggle panel at once.
            Enemy.RaiseOutputEvent(AI.OutputEvent.TryEnterClinchQTE);
            Assert.True(qte.gameObject.activeInHierarchy);
            // the zone shows where the tap is judged: 0.7 to 1 of the line, centred at 0.85
            Assert.Equal(0.85f, qte.Find("struggle_line/struggle_zone").GetComponent<UIAnchor>().relativeOffset.x, 3);
            UISlider cursor = qte.GetComponentInChildren<UISlider>();
            // Waits up to 1.5 s for the cursor to reach 0.75, inside the zone, before clicking.
            Assert.True(RunUntil(() => cursor.value >= 0.75f, 1.5f));
            // SendMessage calls the button's OnClick as a click would.
            qte.Find("btn_struggle").gameObject.SendMessage("OnClick");
            Assert.False(qte.gameObject.activeInHierarchy);
            // A tap in the zone escapes: the panel hides and the opponent's clinch fails.
            Assert.Equal(PlayerState.SubmissionClinchFailed, Enemy.CurrentStateKey);
        }

        /// The player's clinch_2 takedown of the opponent, run until the player is on top.
        UISlider TakeDown()
        {
            EnterFight();
            Face(PlayerState.Ready);
            // Clinch2 makes clinch_2 the clinch the takedown uses.
            GameContext.Instance.clinchSignal = InputSignal.Clinch2;
            Player1.stateSystem.OnClinchTakeDown(false);
            Assert.True(RunUntil(() => Player1.CurrentStateKey == PlayerState.AggressorSubmissionReady, 5));
            // Returns the slider that shows the player's ground energy.
            return manager.GetPage<UI.DALMEDOR.PageGamePlay>().panelTrans.Find("ground_submission_2_player/slider").GetComponent<UISlider>();
        }

        [Fact]
        public void GroundPunchesFillTheEnergyAndAFullBarStartsTheGroundSkill()
        {
            UISlider energy = TakeDown();
            float before = energy.value;
            Assert.True(Player1.playerController.Input(InputSignal.AggressorClinchAttack));
            EngineLoop.Run(1.2f);
            Assert.True(energy.value > before);
            // Nearly full: the next punch fills the bar and starts GroundSkillA.
            energy.value = 0.99f;
            Assert.True(Player1.playerController.Input(InputSignal.AggressorClinchAttack));
            Assert.True(RunUntil(() => Player1.CurrentStateKey == PlayerState.GroundSkillA, 2));
        }

        [Fact]
        public void AHoldOfTheGroundSkillThatEmptiesTheHealthKnocksOut()
        {
            TakeDown();
            // Enters the ground skill directly instead of filling the bar.
            Player1.stateSystem.machine.ChangeState(PlayerState.GroundSkillA);
            Assert.True(RunUntil(() => manager.GetPage<UI.DALMEDOR.PageGamePlay>().panelTrans.Find("ground_skill_aggresor_qte1/btn_icon").gameObject.activeInHierarchy, 3));
            // Health 1, so the hold's blow empties it.
            Enemy.playerHealth.CurrentHealth = 1;
            Tap(manager.GetPage<UI.DALMEDOR.PageGamePlay>(), "ground_skill_aggresor_qte1/btn_icon");
            Assert.True(GameLoop.Instance.isGameOver);
            Assert.Equal(PlayerState.GroundFinishedB, Enemy.CurrentStateKey);
        }

        [Fact]
        public void TheAIAttacksInReachAfterItsCoolDownAndLeapsBackWhenHitTooOften()
        {
            EnterFight();
            Face(PlayerState.Ready);
            AbsUFCBehaviorTree ai = GameContext.Instance.AIEnemy;
            ai.on = true;
            Enemy.playerSkills.Reset();
            // The AI acts through UpdateAI, and its choice shows in the state a frame later.
            ai.UpdateAI();
            EngineLoop.Frame();
            Assert.Equal(PlayerState.Attacking, Enemy.CurrentStateKey);
            Enemy.stateSystem.machine.ChangeState(PlayerState.Ready);
            // Straight after an attack, with no reset and no wait, it stays Ready.
            ai.UpdateAI();
            EngineLoop.Frame();
            Assert.Equal(PlayerState.Ready, Enemy.CurrentStateKey);
            // A second later, with the skills reset, it attacks again.
            EngineLoop.Run(1f);
            Enemy.playerSkills.Reset();
            ai.UpdateAI();
            EngineLoop.Frame();
            Assert.Equal(PlayerState.Attacking, Enemy.CurrentStateKey);
            Enemy.stateSystem.machine.ChangeState(PlayerState.Ready);

            // Closer, at 0.8 units, with no attacks of its own and two hits taken, it leaps back.
            Enemy.transform.position = Player1.transform.position + Player1.transform.forward * 0.8f;
            Enemy.strategy.attackNum = 0;
            Enemy.strategy.hittedNum = 2;
            ai.UpdateAI();
            EngineLoop.Frame();
            Assert.Equal(PlayerState.Leap, Enemy.CurrentStateKey);
        }

        [Fact]
        public void TheMenuSparsTwoFightersOfTheAIWhoseBlowsDoNoHarm()
        {
            BFTutorial.Finish();
            EngineLoop.SceneBuilder = Host.Scenes.Build;
            SceneSwitcher.Instance.EnterScene(SceneName.Main);
            // The menu builds its own two fighters; up to 30 seconds for the opponent's context
            // and its AI to come on.
            Assert.True(RunUntil(() => GameContext.Instance.context2 != null && GameContext.Instance.AIEnemy.on, 30));
            Assert.False(Player1.isPlayer || Enemy.isPlayer);
            Assert.Same(Enemy, Player1.opponent);
            Assert.IsType<TrainFightCallback>(Enemy.stateSystem.customFightCallbackImpl);
            // Blows under the training callback do no damage and leave the opponent Ready.
            Assert.Equal(0, Enemy.stateSystem.SufferDamage(AnimParam.attack_jab_left));
            Assert.Equal(PlayerState.Ready, Enemy.CurrentStateKey);
        }

        [Fact]
        public void ARoundBetweenTheTwoFightersEndsWithAWinnerAndItsPoint()
        {
            EnterFight();
            int hp = Enemy.playerHealth.CurrentHealth;
            // Frames, not seconds, bound the loop: at most 2400, stopping once the round has
            // ended, with a tap to attack on every 40th frame.
            for (int i = 0; i < 2400 && GlobalData.Instance.curRound == 0; i++)
            {
                if (i % 40 == 0) FingerGestureInput.Instance.BtnTap();
                EngineLoop.Frame();
            }
            Assert.Equal(1, GlobalData.Instance.curRound);
            // Exactly one fighter got the round's point.
            Assert.Equal(1, GlobalData.Instance.playerPoint + GlobalData.Instance.enemyPoint);
            Assert.True(Enemy.playerHealth.CurrentHealth < hp);
        }

        [Fact]
        public void ThePlayingTestSceneRunsAQuickPlayFightFromRoundOne()
        {
            BFTutorial.Finish();
            // Starts the game in this process on the PlayingTest scene.
            Host.Program.Start("PlayingTest");
            Assert.True(RunUntil(() => GameLoop.Instance.isGameStart, 60));
            // The scene runs as a quick play from round 0 with the opponent's AI on.
            Assert.True(BFTemp.IsQuickPlay);
            Assert.Equal(0, GlobalData.Instance.curRound);
            Assert.True(GameContext.Instance.AIEnemy.on);
        }
    }
}
