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
			get{return jalriNor.Unity.SingletonScript<GameContext>.Instance.context1;}
		}
		PlayerContext context2{
			get{return jalriNor.Unity.SingletonScript<GameContext>.Instance.context2;}
		}

		public bool isTimeout;


		public void Reset(){
			isTimeout = false;
		}
		public void TimeOut(){
			bool isPlayerWin;
			isTimeout = true;

			jalriNor.Unity.SingletonScript<GameLoop>.Instance.isGameOver = true;
			var btnGameLoop = PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>().GetWidget<BtnGameLoop>();
			btnGameLoop.TimeOut();
			StopGameLogic();

			jalriNor.Unity.SingletonScript<Handler>.Instance.ExecDelay(1.0f, () => {
				SoundManager.Instance.Play("sfx/fx_bell_end");
			});

			// Measure which side has more remaining blood.
			if(context1.playerHealth.RemainPercentHP > context2.playerHealth.RemainPercentHP){
				isPlayerWin = true;
			}else if(context1.playerHealth.RemainPercentHP < context2.playerHealth.RemainPercentHP){
				isPlayerWin = false;
			}else{
				if(context1.playerHealth.CurrentHealth > context2.playerHealth.CurrentHealth){
					isPlayerWin = true;
				}else{
					isPlayerWin = false;
				}
			}
			TimeOutExitAnimation(isPlayerWin);
			jalriNor.Unity.SingletonScript<Handler>.Instance.ExecDelay(3.0f, () => {
				RoundEnd(isPlayerWin);
			});

		}
		private void TimeOutExitAnimation(bool isPlayerWin){
			var winner = isPlayerWin ? context1 : context2;
			var loser = isPlayerWin ? context2 : context1;

			if(!jalriNor.Unity.SingletonScript<GameContext>.Instance.isClinch){
				loser.stateSystem.machine.ChangeState(PlayerState.Lose);
			}else if(winner.IsGroundSkillA){
				winner.stateSystem.machine.ChangeState(PlayerState.GroundFinishedA);
				loser.stateSystem.machine.ChangeState(PlayerState.GroundFinishedB, "fail");
			}else{
				loser.StartRagdoll();
				winner.stateSystem.machine.ChangeState(PlayerState.AggressorSubmissionFinished);
			}
		}
		public static void StopGameLogic() {
			jalriNor.Unity.SingletonScript<GameLoop>.Instance.isGameOver = true;
			PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>().HideClinchUI();
			jalriNor.Unity.SingletonScript<Manager.EnviromentSound>.Instance.End();
			jalriNor.Unity.SingletonScript<ClinchLogic>.Instance.End();

			jalriNor.Unity.SingletonScript<GameLogic.DefenderGroundSkillQTEManager>.Instance.End();
			jalriNor.Unity.SingletonScript<GameLogic.DefenderGroundSkillQTEManager>.Instance.End();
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

					if(skillBean.skill_type == R.SkillType.SubmissionHold){
						context.opponent.stateSystem.machine.ChangeState(PlayerState.GroundFinishedA);
						context.stateSystem.machine.ChangeState(PlayerState.GroundFinishedB, "fail");
					}else if(skillBean.skill_type == R.SkillType.AggresorClinchAttack || skillBean.skill_type == R.SkillType.Clinch){
						context.StartRagdoll();
						context.opponent.stateSystem.machine.ChangeState(PlayerState.AggressorSubmissionFinished);
					}else{
						context.StartRagdoll();
						jalriNor.Unity.SingletonScript<Handler>.Instance.ExecDelay(0.3f, () => {
							SoundManager.Instance.Play("sfx/fx_knock_down");
						});

					}
				SoundManager.Instance.Play("sfx/v_ko");
		
				Transform cameraTarget = jalriNor.Unity.SingletonScript<GameContext>.Instance
					.context1.cameraManager.playerWin;
				if(context.isPlayer){
					cameraTarget = jalriNor.Unity.SingletonScript<GameContext>.Instance
						.context2.cameraManager.playerLose;
				}

				SingletonComponent<ThirdPersonCamera>.Instance.SetWinLose(cameraTarget);
				jalriNor.Unity.SingletonScript<Handler>.Instance.ExecDelay(1.0f, () => {
					SoundManager.Instance.Play("sfx/fx_bell_end");
				});

				jalriNor.Unity.SingletonScript<Handler>.Instance.ExecDelay(2.0f, () => {
					RoundEnd(!context.isPlayer);
				});
			}
		}

		public void RoundEnd(bool isPlayerWin){
			GlobalData.Instance.curRound++;
			if(isPlayerWin){
				GlobalData.Instance.playerPoint++;
			}else{
				GlobalData.Instance.enemyPoint++;
			}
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

			jalriNor.Unity.SingletonScript<GameContext>.Instance.AIEnemy.on = false;
			jalriNor.Unity.SingletonScript<GameContext>.Instance.AIPlayer.on = false;
			SingletonComponent<FingerGestureInput>.Instance.on = false;

			jalriNor.Unity.SingletonScript<GameLoop>.Instance.TimeScale = 0.4f;
			jalriNor.Unity.SingletonScript<GameLoop>.Instance.FrozeTimeScale = true;
			jalriNor.Unity.SingletonScript<Util.TimeHandler>.Instance.Default.Schedule(1.0f, 1,
				(int time, int totTime) => {
					if(time == 0){
						if(winner.isPlayer){
							SingletonComponent<ThirdPersonCamera>.Instance.SetLastAttack(winner.cameraManager.lastAttackPlayerTarget);
						}else{
							SingletonComponent<ThirdPersonCamera>.Instance.SetLastAttack(winner.opponent.cameraManager.lastAttackPlayerTarget);
						}
					}
					jalriNor.Unity.SingletonScript<GameContext>.Instance.context1.ResetLastActionPosition();
					jalriNor.Unity.SingletonScript<GameContext>.Instance.context2.ResetLastActionPosition();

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
					jalriNor.Unity.SingletonScript<GameLoop>.Instance.FrozeTimeScale = false;
				}
			);
			UI.DALMEDOR.DialogBackground.Instance.FadeIn(() => {});
		}
	}
}
