/*
 * Runs one fighter's PlayerMachine. Start builds the machine; StartStateMachine runs its MainLoop
 * as a coroutine and enters Ready. Input and hits go to the current state. Clinch methods set
 * flags on the shared GameContext and switch both this player's and the opponent's machines. An
 * optional IFightCallback receives fight hooks. TrainFightCallback returns zero damage and leaves
 * every other hook empty.
 */
using UnityEngine;
using playerstate;
using brinenor.unity.extension;
using Player;
using Player.state;
using Game;
using Game.GameLogic;

namespace player {
	public class PlayerStateSystem : BaseMonoBehaviour
	{
		/// <summary>
		/// machine is assigned in Start, so this property and currentState depend on Start having
		/// run.
		/// </summary>
		public PlayerState CurrentStateKey => machine.CurrentKey;

		[HideInInspector]
		public PlayerContext context;

		[HideInInspector]
		public PlayerMachine machine;

		[HideInInspector]
		public IFightCallback customFightCallbackImpl;

		public AbsAnimationState currentState => machine.CurrentState;

		/// <summary>
		/// True for four states: Defence, DefenceAutoExit and the two defender submission defence
		/// states.
		/// </summary>
		public bool IsDefence 
		{
			get {
				switch (machine.CurrentKey) {
					case PlayerState.DefenceAutoExit:
					case PlayerState.Defence: return true;
					case PlayerState.DefenderSubmissionDefence:
					case PlayerState.DefenderSubmissionAutoExitDefence:
						return true;
					default: return false;
				}
			}
		}
		/// <summary>
		/// Set by OnGroundSkillReadyA; read and cleared by OnEnterClinchFinishedNoDead to choose
		/// the ground-finish pair of states over the submission-finish pair.
		/// </summary>
		private bool isUseGroundSkill;

		void Start()
		{
			machine = new PlayerMachine(this);
		}

		public void StartStateMachine() {
			// Stops every coroutine on this behaviour, so a second call does not leave two main
			// loops running.
			StopAllCoroutines();
			StartCoroutine(machine.MainLoop());
			machine.ChangeState(PlayerState.Ready);
		}

		public void StopMachine() {
			this.machine.Stop();
		}

		public bool ProcessInput(player.InputSignal signal, params object[] parms) {
			// Before the game starts, input is reported as handled (true) without reaching any
			// state.
			if (!GameLoop.Instance.isGameStart)
			{
				return true;
			}

			// A BaseStand state that cannot change state blocks the input and returns false.
			if (currentState is BaseStand && !currentState.CanChangeState()) {
				return false;
			}
			
			return currentState.Input(signal, parms);
		}

		public void ProcessHitted(string action) {
			currentState.Hitted(action);
		}

		public int /* Damage */ SufferDamage(string attackAction) {
			// With no callback set, every hit deals 0 damage.
			if (customFightCallbackImpl != null)
			{
				return customFightCallbackImpl.OnSufferDamage(context, attackAction);
			}
			return 0;
		}

		public void OnGroundSkillEnterA() {
			customFightCallbackImpl.OnGroundSkillEnterA(context);
		}

		public void OnGroundSkillReadyA() 
		{
			isUseGroundSkill = true;
			customFightCallbackImpl.OnGroundSkillReadyA(context);
		}

		public void OnDodgeFinished() {
			if (customFightCallbackImpl != null) {
				customFightCallbackImpl.OnDodgeFinished();
			}
		}

		public void OnTryEnterClinch(InputSignal clinch) {
			GameContext.Instance.isClinch = true;
			
			// Clears pending attack input and notifies the callback before storing the clinch
			// signal and entering ClinchMove.
			context.playerController.ClearAttackInput();
			if (customFightCallbackImpl != null) {
				customFightCallbackImpl.OnInputClinch();
			}

			GameContext.Instance.clinchSignal = clinch;
			machine.ChangeState(PlayerState.ClinchMove);
		}

		public void OnClinchTakeDown(bool isPerfect) {
			GameContext.Instance.isClinchPerfect = isPerfect;
			float dis = context.movement.DistanceToCenter();
			float targetDis = 2.45f;
			// Example: with dis 3.0 and the player facing out of the stage, this player moves back
			// 0.55 and the opponent forward 0.55, with 0.2 as the third argument.
			if (dis > targetDis && context.movement.IsFaceStageOut())
			{
				context.movement.Move(PlayerDirection.BACK, dis - targetDis, 0.2f);
				context.opponent.movement.Move(PlayerDirection.FORWARD, dis - targetDis, 0.2f);
			}

			if (customFightCallbackImpl != null)
			{
				customFightCallbackImpl.OnEnterClinchTakeDown(context, isPerfect);
			}

			// Records the take-down as the last attack state before switching to it.
			context.LastAttackPlayerState = PlayerState.ClinchTakeDown;

			machine.ChangeState(PlayerState.ClinchTakeDown);

		}

		public void OnClinchFaild(bool isOpponentReact)
		{
			ThirdPersonCamera.Instance.SetNormal();
			context.playerController.ClearAttackInput();
			context.opponent.playerController.ClearAttackInput();
			// Each player enters SubmissionClinchFailed with its own string argument; the clinch
			// flag is cleared only after both switches.
			machine.ChangeState(PlayerState.SubmissionClinchFailed, "attack_clinch_push_move");
			if (customFightCallbackImpl != null)
			{
				customFightCallbackImpl.OnClinchFailed(context);
			}
			context.opponent.stateSystem.machine.ChangeState(PlayerState.SubmissionClinchFailed, "defence_clinch_pushed_back_move");
			GameContext.Instance.isClinch = false;
		}

		public void OnEnterClinchFinishedNoDead()
		{
			// Once the game is over, no states, camera or events change.
			if (GameLoop.Instance.isGameOver)
			{
				return;
			}
			DefenderGroundSkillQTEManager.Instance.End();
			DefenderGroundSkillQTEManager.Instance.End();
			
			context.playerController.ClearAttackInput();
			context.opponent.playerController.ClearAttackInput();
			// A ground skill readied during this clinch picks GroundFinishedA and GroundFinishedB;
			// otherwise the submission-finished states are used.
			if (isUseGroundSkill)
			{
				machine.ChangeState(PlayerState.GroundFinishedA);
				context.opponent.stateSystem.machine.ChangeState(PlayerState.GroundFinishedB);
			}
			else
			{
				machine.ChangeState(PlayerState.AggressorSubmissionFinished);
				context.opponent.stateSystem.machine.ChangeState(PlayerState.DefenderSubmissionFinished);
			}

			if (customFightCallbackImpl != null)
			{
				customFightCallbackImpl.OnEnterClinchFinished(context);
			}

			// Uses context1's stand-up camera setting, whichever player this is.
			ThirdPersonCamera.Instance.SetStandUp(GameContext.Instance.context1.cameraManager.standUp);
			context.RaiseOutputEvent(AI.OutputEvent.ClinchFinished);
			context.opponent.RaiseOutputEvent(AI.OutputEvent.ClinchFinished);
			GameContext.Instance.isClinch = false;
			// Resetting here stops the ground-skill choice from carrying into the next clinch.
			isUseGroundSkill = false;
		}

		public void GoReadyAnimState(bool isCrossFade = false)
		{
			// false plays Ready at once; true cross-fades into it over 0.15.
			if (!isCrossFade)
			{
				context.animatorController.PlayReady();	
			}
			else
			{
				context.animatorController.CrossFadeReady(0.15f);
			}
			context.stateSystem.machine.ChangeState(playerstate.PlayerState.Ready);
		}

		public void EndState(bool win)
		{
			// win is passed to the End state as its argument.
			machine.ChangeState(playerstate.PlayerState.End, win);
		}
		public void NoneState()
		{
			machine.ChangeState(playerstate.PlayerState.None);
		}
	}

	public class TrainFightCallback : IFightCallback
	{
		public int OnSufferDamage(PlayerContext context, string attackAction) {
			return 0;
		}

		public void CheckIsDead(PlayerContext context, string attackAction) {

		}

		public void OnInputClinch() {

		}

		public void OnEnterClinchTakeDown(PlayerContext context, bool isPerfect) {
			
		}

		public void OnClinchTakeDownLanded(PlayerContext context, bool isPerfect) {

		}

		public void OnClinchFailed(PlayerContext context)
		{

		}

		public void OnEnterClinchFinished(PlayerContext context) {
			
		}

		public void OnClinchFinished(PlayerContext context) {

		}

		public void OnAggressorClinchReady(PlayerContext context) {

		}

		public void OnDefenderClinchReady(PlayerContext context) {

		}

		public void OnDodgeFinished() {

		}

		public void OnGroundSkillEnterA(PlayerContext context) {
		}

		public void OnGroundSkillReadyA(PlayerContext context) {
		}
	}
}
