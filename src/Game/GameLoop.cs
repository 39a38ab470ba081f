/*
 * Owns the match lifecycle and the time scale. Reset clears the flags, StartFistHello plays the
 * opening fist touch, and BeginGame enables movement, camera, input, AI and UI and builds the AI
 * timers. Update then ticks each side's AI on its own interval until the game is over, paused or
 * not yet started. Pause, Resume and TweenTimeScale drive Time.timeScale and isPause.
 */
using System;
using UnityEngine;
using Debug = yX.Devs.Logger;
using brinenor.ui;
using UI.DALMEDOR;
using UI.PageGamePlayWidget;
using NGUIHelper.Scripts;
using Database;
using player;
using GameObjectTransformExtensions = jalriNor.Unity.GameObjects.GameObjectTransformExtensions;
using jalriNor.Unity;

namespace Game {
    public class GameLoop : SingletonScript<GameLoop> {
        public bool isGameStart;
		public bool isGameOver;
        public bool isFistHello;
        public bool isPause;

        public Action onStartGame;
        /// <summary>
        /// Write-only setter that is ignored while paused or frozen, so slow-motion requests cannot
        /// override a pause or the frozen last-attack replay.
        /// </summary>
        public float TimeScale{
            set{
                if(!isPause && !FrozeTimeScale){
                    Time.timeScale = value;
                }
            }
        }
        public bool FrozeTimeScale;
		TimeAcc playerAIUpdate;
		TimeAcc enemyAIUpdate;

        public void Exit() {
        }
        public void Restart() {
        }
        public void Reset(){
			isGameOver = isGameStart = isPause = isFistHello = false;
            // Reset writes Time.timeScale directly, bypassing the pause and freeze checks in
            // TimeScale.
            Time.timeScale = 1.0f;
		}
        public void StartFistHello() {
			if(isGameOver){
				return;
			}
            // Guarding on isFistHello makes the fist touch play only once per Reset.
            if (isFistHello) {
                return;
            }
            isPause = false;
            isFistHello = true;
            GameContext.Instance.context1.fistTouchAnimator.Play();
            GameContext.Instance.context2.fistTouchAnimator.Play();
            ThirdPersonCamera.Instance.on = false;
        }
        public void BeginGame() {
            if (isGameStart) {
                return;
            }
            PageManager.Instance.GetPage<PageGamePlay>()
                .GetWidget<DebugWinLose>().GameStart();
			GameContext.Instance.ResetModelPosition();
			// Player 1's AI ticks on the global decision interval, and the enemy's on its own
			// bean's ai value.
			playerAIUpdate = new TimeAcc(GlobalConfig.Instance.AIDecisionDuration, false);
			enemyAIUpdate = new TimeAcc(GameContext.Instance.context2.playerBean.ai, false);
            Time.timeScale = 1.0f;
            isPause = false;
            BFTemp.IsBalance = false;
            isGameStart = true;

			GameContext.Instance.context1.movement.isEnable = true;
			GameContext.Instance.context2.movement.isEnable = true;

            ThirdPersonCamera.Instance.on = true;
            GameContext.Instance.AIPlayer.Ready();
            GameContext.Instance.AIEnemy.Ready();
            FingerGestureInput.Instance.on = true;
            
            // Until the tutorial is finished, the enemy AI runs with its attack and stand-defence
            // nodes disabled. The cast requires AIEnemy to be an AIBoxerBehaviorTree.
            if (!BFTutorial.IsFinished) {
                ((AIBoxerBehaviorTree)GameContext.Instance.AIEnemy).attackBranch.enable = false;
                ((AIBoxerBehaviorTree)GameContext.Instance.AIEnemy).standDefenceNode.enable = false;
            }

            var pageGamePlay = PageManager.Instance.GetPage<PageGamePlay>();
            pageGamePlay.GetWidget<BtnGameLoop>().Start();
            if (BFTutorial.IsFinished) {
                pageGamePlay.ShowSkill2Defence();
            }

            if (onStartGame != null) {
                onStartGame();
            }
            
            GameContext.Instance.context1.ragdollManager.BlendToMecanim("idle_fighting");
            GameContext.Instance.context2.ragdollManager.BlendToMecanim("idle_fighting");
			TutorialManager.Instance.TriggerTutor(true);
            Manager.EnviromentSound.Instance.Run();
        }

		void Update(){
			// The null check covers frames before BeginGame has created the timers.
			if(isGameOver || isPause || !isGameStart || playerAIUpdate == null){
				return;
			}

			if(playerAIUpdate.Update()){
				GameContext.Instance.AIPlayer.UpdateAI();
			}
			if(enemyAIUpdate.Update()){
				GameContext.Instance.AIEnemy.UpdateAI();
			}
		}
        public void Pause() {
            // Removing any running time-scale tween first stops it from overwriting the pause or
            // resume value.
            RemoveTween();
            isPause = true;
            Time.timeScale = 0.0f;
        }

        public void Resume() {
            RemoveTween();
            isPause = false;
            Time.timeScale = 1.0f;
        }

        public void RemoveTween() {
            GameObjectTransformExtensions.RemoveComponent<NGUIHelper.Scripts.TweenTimeScale>(gameObject);
        }

        public void TweenTimeScale(float to, float duration = 0.5f) {
            RemoveTween();
            // Example: TweenTimeScale(0, 0.5) moves linearly from the current scale to 0 over a
            // duration of 0.5, then sets isPause. Any other target clears isPause instead.
            var tween = NGUITools.AddMissingComponent<NGUIHelper.Scripts.TweenTimeScale>(gameObject);
            tween.duration = duration;
            tween.from = Time.timeScale;
            tween.to = to;
            tween.ResetToBeginning();
            tween.ease = UITweener.Ease.Linear;
            tween.style = UITweener.Style.Once;
            // The finished handler removes the tween component itself, so the next call starts
            // from a clean state.
            EventDelegate.AddWithClear(tween.onFinished, () => {
                if (to == 0.0f) {
                    isPause = true;
                    Debug.D("TimeScale pause");
                } else {
                    isPause = false;
                }
                GameObjectTransformExtensions.RemoveComponent<NGUIHelper.Scripts.TweenTimeScale>(gameObject);
            });
        }
    }
}
