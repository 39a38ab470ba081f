/*
 * Holds the two fighters, their AI trees and the shared per-fight flags, and restores a fight to
 * its starting state. Reset clears the judge, the loop and the flags, and returns both fighters to
 * idle animation and start positions with movement and AI off. It then resets the camera, skills,
 * strategy and gameplay widgets, and finally rebuilds each PlayerHealth wired to the status UI.
 */
using UnityEngine;
using Player;
using Debug = yX.Devs.Logger;
using UI.PageGamePlayWidget;
using brinenor.ui;
using NGUIHelper.Scripts;
using jalriNor.Unity.GameObjects;
using player;

namespace Game {
	public class GameContext: jalriNor.Unity.SingletonScript<GameContext> {

		public PlayerContext context1;
		public PlayerContext context2;

		public AbsUFCBehaviorTree AIEnemy;
		public AbsUFCBehaviorTree AIPlayer;
		public BodyHitPosition submissionTargetBodyHitPosition;
		public player.InputSignal clinchSignal;

		public bool isClinchPerfect;
		public bool isQTE;
		public bool isClinch;

		public int groundSkillIdx;

		public bool isKoPunch;
		public bool isMustHitEnemy;

		public void HideModels(){
			// Hides nothing unless both contexts exist, so one model is never hidden alone.
			if(context1 != null && context2 != null){
				context1.HideModel();
				context2.HideModel();
			}
		}

		public void Reset(){
			GameJudge.Instance.Reset();
			isClinch = isQTE = isKoPunch = isMustHitEnemy = false;
			context1.ragdollManager.BlendToMecanim("idle_fighting");
			context2.ragdollManager.BlendToMecanim("idle_fighting");

			GameObjectHelper.SetPos2Rot(context1.transform, PlayerInitPosition.Instance.player1);
			GameObjectHelper.SetPos2Rot(context2.transform, PlayerInitPosition.Instance.player2);
			context1.playerHealth.Reset();
			context2.playerHealth.Reset();
			context1.movement.isEnable = false;
			context2.movement.isEnable = false;
			AIPlayer.on = false;
			AIEnemy.on = false;

			ThirdPersonCamera.Instance.Reset();
			GameLoop.Instance.Reset();
			context1.stateSystem.GoReadyAnimState(false);
			context2.stateSystem.GoReadyAnimState(false);

			ResetModelPosition();
			context1.playerSkills.Reset();
			context2.playerSkills.Reset();
			context1.strategy.Reset();
			context2.strategy.Reset();
			var pageGamePlay = PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>();

			pageGamePlay.GetWidget<BtnGameLoop>().Reset();
			pageGamePlay.GetWidget<SkillButtonManager>().Reset();
			pageGamePlay.GetWidget<PlayerStatusUI>().SetFull();

			var playerStatusUI = PageManager.Instance.GetPage<UI.DALMEDOR.PageGamePlay>().GetWidget<PlayerStatusUI>();
            // Fresh health objects replace the ones reset above. Player 1 is hooked to
            // UpdatePlayer and player 2 to UpdateEnemy, and each fighter's own AddStamina is
            // passed as the second callback.
            context1.playerHealth = new PlayerHealth(context1, playerStatusUI.UpdatePlayer, context1.playerSkills.AddStamina);
            context2.playerHealth = new PlayerHealth(context2, playerStatusUI.UpdateEnemy, context2.playerSkills.AddStamina);

			WireFenceCulling.Instance.SetCageActive(true);
		}
			
		public void ResetModelPosition(){
			// Zeroes the local position and rotation of each controller transform, so the model
			// sits exactly on its context root.
			context1.playerController.transform.ZeroLocalPosRot();
			context2.playerController.transform.ZeroLocalPosRot();
		}
	}
}
