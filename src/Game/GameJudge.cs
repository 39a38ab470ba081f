/*
 * Decides how a round ends. TimeOut and CheckIsDead both stop the game logic and pick a winner:
 * TimeOut by remaining health, CheckIsDead as the opposite of the fighter whose health reached
 * zero. Both start finishing animations and a delayed bell, then call RoundEnd after a delay.
 * RoundEnd scores the round and shows either the win/lose page or the scoreboard's next round.
 * RecordLastAttack replays the deciding blow in frozen slow motion.
 */
using UnityEngine;
using Debug = yX.Devs.Logger;
using brinenor.ui;
using UI;
using NGUIHelper.Scripts;
using UI.PageGamePlayWidget;
using Player;
using player;
using playerstate;

namespace Game{
	public class GameJudge : jalriNor.Unity.SingletonScript<GameJudge> {

		PlayerContext context1{
			get{return GameContext.Instance.context1;}
		}
		PlayerContext context2{
			get{return GameContext.Instance.context2;}
		}

		public bool isTimeout;


		public void Reset(){
			isTimeout = false;
		}
		public void TimeOut(){
			bool isPlayerWin;
			isTimeout = true;

			GameLoop.Instance.isGameOver = true;
			var btnGameLoop = PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>().GetWidget<BtnGameLoop>();
			btnGameLoop.TimeOut();
			StopGameLogic();

			Handler.Instance.ExecDelay(1.0f, () => {
				SoundManager.Instance.Play("sfx/fx_bell_end");
			});

			// Measure which side has more remaining blood.
			if(context1.playerHealth.RemainPercentHP > context2.playerHealth.RemainPercentHP){
				isPlayerWin = true;
			}else if(context1.playerHealth.RemainPercentHP < context2.playerHealth.RemainPercentHP){
				isPlayerWin = false;
			}else{
				// With equal percentages, raw current health decides, and an exact tie goes
				// against player 1. For example, 40% and 40% with 80 and 80 health gives
				// isPlayerWin false.
				if(context1.playerHealth.CurrentHealth > context2.playerHealth.CurrentHealth){
					isPlayerWin = true;
				}else{
					isPlayerWin = false;
				}
			}
			TimeOutExitAnimation(isPlayerWin);
			// RoundEnd waits three seconds, so the exit animation and the one-second bell play
			// first.
			Handler.Instance.ExecDelay(3.0f, () => {
				RoundEnd(isPlayerWin);
			});

		}
		private void TimeOutExitAnimation(bool isPlayerWin){
			var winner = isPlayerWin ? context1 : context2;
			var loser = isPlayerWin ? context2 : context1;

			// Outside a clinch only the loser animates. Inside a clinch, the winner's ground skill
			// type chooses between the paired ground finish and a ragdolled loser with the
			// aggressor finish.
			if(!GameContext.Instance.isClinch){
				loser.stateSystem.machine.ChangeState(PlayerState.Lose);
			}else if(winner.IsGroundSkillA){
				winner.stateSystem.machine.ChangeState(PlayerState.GroundFinishedA);
				loser.stateSystem.machine.ChangeState(PlayerState.GroundFinishedB, "fail");
			}else{
				loser.StartRagdoll();
				winner.stateSystem.machine.ChangeState(PlayerState.AggressorSubmissionFinished);
			}
		}
		/// <summary>
		/// Static, so it can run without the judge instance. It sets the game-over flag that
		/// ClinchLogic and GameLoop check, then hides the clinch UI and halts ambient sound and
		/// both QTE drivers.
		/// </summary>
		public static void StopGameLogic() {
			GameLoop.Instance.isGameOver = true;
			PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>().HideClinchUI();
			Manager.EnviromentSound.Instance.End();
			ClinchLogic.Instance.End();

			GameLogic.DefenderGroundSkillQTEManager.Instance.End();
			GameLogic.DefenderGroundSkillQTEManager.Instance.End();
		}

		public void CheckIsDead(PlayerContext context, string attackAction){
			if(context.playerHealth.CurrentHealth <= 0){
				StopGameLogic();

				if(context.isPlayer){
					SoundManager.Instance.Play("sfx/fx_lose_cheer");
				}

				var skillBean = SdConfig.Instance.shSkill.GetBean(attackAction);
				// Hide UI
				PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>().Close();
				context1.stateSystem.customFightCallbackImpl.OnEnterClinchFinished(context);

					// Submission holds end with a paired ground finish, and clinch attacks end
					// with a ragdoll plus the aggressor finish. Any other skill ends with a
					// ragdoll and a knock-down sound 0.3 later.
					if(skillBean.skill_type == R.SkillType.SubmissionHold){
						context.opponent.stateSystem.machine.ChangeState(PlayerState.GroundFinishedA);
						context.stateSystem.machine.ChangeState(PlayerState.GroundFinishedB, "fail");
					}else if(skillBean.skill_type == R.SkillType.AggresorClinchAttack || skillBean.skill_type == R.SkillType.Clinch){
						context.StartRagdoll();
						context.opponent.stateSystem.machine.ChangeState(PlayerState.AggressorSubmissionFinished);
					}else{
						context.StartRagdoll();
						Handler.Instance.ExecDelay(0.3f, () => {
							SoundManager.Instance.Play("sfx/fx_knock_down");
						});

					}
				SoundManager.Instance.Play("sfx/v_ko");
		
				// The camera frames player 1's win point by default, or player 2's lose point when
				// the fighter who died is the player.
				Transform cameraTarget = GameContext.Instance
					.context1.cameraManager.playerWin;
				if(context.isPlayer){
					cameraTarget = GameContext.Instance
						.context2.cameraManager.playerLose;
				}

				ThirdPersonCamera.Instance.SetWinLose(cameraTarget);
				Handler.Instance.ExecDelay(1.0f, () => {
					SoundManager.Instance.Play("sfx/fx_bell_end");
				});

				Handler.Instance.ExecDelay(2.0f, () => {
					RoundEnd(!context.isPlayer);
				});
			}
		}

		public void RoundEnd(bool isPlayerWin){
			// curRound is counted before the result check, so IsRoundFull already sees the round
			// that just finished.
			GlobalData.Instance.curRound++;
			if(isPlayerWin){
				GlobalData.Instance.playerPoint++;
			}else{
				GlobalData.Instance.enemyPoint++;
			}
			// Example: with 3 rounds, a second win for either side sets HasResult. Otherwise the
			// match ends only once curRound reaches totRound.
			if(GlobalData.Instance.HasResult || GlobalData.Instance.IsRoundFull){
				context1.stateSystem.EndState(isPlayerWin);
				context2.stateSystem.EndState(!isPlayerWin);
				PageManager.Instance.Show<UI.DALMEDOR.PageWinLose>();
			}else{
				var pageGamePlay = PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>();
				pageGamePlay.GetWidget<ScoreBoard>().ShowRound();
			}
		}
		public void RecordLastAttack(PlayerContext winner, string lastAttackAction){
			var pageGamePlay = PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>();
			pageGamePlay.Close();

			GameContext.Instance.AIEnemy.on = false;
			GameContext.Instance.AIPlayer.on = false;
			FingerGestureInput.Instance.on = false;

			// Slow motion at 0.4 is then frozen, so later TimeScale writes are ignored until the
			// last callback passed to Schedule clears FrozeTimeScale.
			GameLoop.Instance.TimeScale = 0.4f;
			GameLoop.Instance.FrozeTimeScale = true;
			Util.TimeHandler.Instance.Default.Schedule(1.0f, 1,
				(int time, int totTime) => {
					if(time == 0){
						// The camera always uses the player side's last-attack target: the
						// winner's own when the player wins, otherwise the opponent's.
						if(winner.isPlayer){
							ThirdPersonCamera.Instance.SetLastAttack(winner.cameraManager.lastAttackPlayerTarget);
						}else{
							ThirdPersonCamera.Instance.SetLastAttack(winner.opponent.cameraManager.lastAttackPlayerTarget);
						}
					}
					GameContext.Instance.context1.ResetLastActionPosition();
					GameContext.Instance.context2.ResetLastActionPosition();

					// Replays the winner's recorded last state with the same action. States other
					// than these four cases are not replayed.
					switch(winner.LastAttackPlayerState){
						case PlayerState.Attacking:
							winner.stateSystem.machine.ChangeState(PlayerState.Attacking, lastAttackAction);
							break;
						case PlayerState.AggressorSubmissionAttack:
							winner.stateSystem.machine.ChangeState(PlayerState.AggressorSubmissionAttack, lastAttackAction);
							break;
						case PlayerState.DefenderSubmissionAttack:
							winner.stateSystem.machine.ChangeState(PlayerState.DefenderSubmissionAttack, lastAttackAction);
							break;
						case PlayerState.ClinchTakeDown:
							winner.stateSystem.machine.ChangeState(PlayerState.ClinchTakeDown);
							break;	
					}
				},
				null, () => {
					GameLoop.Instance.FrozeTimeScale = false;
				}
			);
			UI.DALMEDOR.DialogBackground.Instance.FadeIn(() => {});
		}
	}
}
