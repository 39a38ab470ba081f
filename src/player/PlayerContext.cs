/*
 * Holds the shared per-fighter context: references to the fighter's components, the opponent's
 * context and derived state queries. Start looks up movement, animation, camera, collider, skill,
 * decor, shadow and ragdoll components on this object or its children. playerHealth, eventHandler,
 * stateSystem, animatorController and playerController are not assigned here. Update ticks health
 * and, once playerBean is set, regenerates MP at a rate tied to stamina. The state queries read
 * the state system's current key, so they need stateSystem to be assigned. Defence counters
 * collect hits taken while defending and decide when a guard breaks.
 */
using UnityEngine;
using brinenor.unity.extension;
using Player;
using Player.state;
using player;
using playerstate;
using jalriNor.Unity;
using Game;
using Game.GameLogic;
using jalriNor.Unity.GameObjects;
using Config;
using Sheet = Config.Sheet;

namespace Player {
	public class PlayerContext : BaseMonoBehaviour
	{
		public PlayerContext opponent;

		[HideInInspector]
		public IHealth playerHealth;
		[HideInInspector]
		public PlayerMovement movement;
        [HideInInspector]
        public zalderel.cenima.FistTouchAnimator fistTouchAnimator;
        [HideInInspector]
        public zalderel.cenima.WarmUpActionAnimator warmUpActionAnimator;
		[HideInInspector]
		public BodyHitPosition bodyHitPosition;
		[HideInInspector]
		public PlayerSkills playerSkills;
		[HideInInspector]
		public PlayerDecor playerDecor;
		[HideInInspector]
		public CharacterShadow characterShadow;
		[HideInInspector]
		public PlayerColliders playerColliders;
		[HideInInspector]
		public PlayerCameraManager cameraManager;
		[HideInInspector]
		public PlayerStrategy strategy;
		[HideInInspector]
		public PlayerController playerController;

		[HideInInspector]
		public IEventHandler eventHandler;
		[HideInInspector]
		public PlayerStateSystem stateSystem;
		[HideInInspector]
		public AnimatorController animatorController;
		[HideInInspector]
		public MLSpace.RagdollManagerHum ragdollManager;
		
		
		public PlayerState LastAttackPlayerState { get; set; }

		public Vector3 LastActionPosition { get; set; }
		
		public string lastAttackAction = string.Empty;

		/// <summary>
		/// True only for the player, while the tutorial is unfinished and GameContext asks for
		/// forced hits.
		/// </summary>
		public bool isMustHitTarget => !Database.BFTutorial.IsFinished && isPlayer && GameContext.Instance.isMustHitEnemy;
		public PlayerBean playerBean;
		/// <summary>
		/// Movement is allowed only when the movement component is idle and the current state is
		/// neither Move nor Leap.
		/// </summary>
		public bool CanMove => !movement.isMoving && 
		                       this.CurrentStateKey != PlayerState.Move &&
		                       this.CurrentStateKey != PlayerState.Leap;

		private TimeAcc mpUpdate;

		public void CacheLastActionPosition()
		{
			this.LastActionPosition = transform.position;
		}

		public void ResetLastActionPosition()
		{
			// Snaps back to the position cached by CacheLastActionPosition; before any cache this
			// is the default Vector3 at the origin.
			transform.position = LastActionPosition;
		}

		public PlayerState CurrentStateKey => stateSystem.CurrentStateKey;
		/// <summary>
		/// Delegates to the current state's CanChangeState, so a skill can be released whenever
		/// that state allows leaving it.
		/// </summary>
		public bool CanReleaseSkill => stateSystem.currentState.CanChangeState();

		public PlayerState currentState;
		/// <summary>
		/// Falls back to Undifined while the machine has no previous state.
		/// </summary>
		public PlayerState LastStateKey => this.stateSystem.machine.LastState == null ? PlayerState.Undifined : this.stateSystem.machine.LastKey;
		public float LastStateTime => stateSystem.machine.lastChangeTime;
		public bool IsReadyState => CurrentStateKey == PlayerState.Ready ||
									CurrentStateKey == PlayerState.AggressorSubmissionReady ||
									CurrentStateKey == PlayerState.DefenderSubmissionReady;


		public bool isPlayer;

		/// <summary>
		/// ClinchTakeDown counts for both IsBeClinched and IsClinch, so during it both fighters can
		/// report IsSubmission.
		/// </summary>
		public bool IsBeClinched => CurrentStateKey == PlayerState.BeClinchedMove ||
									CurrentStateKey == PlayerState.ClinchTakeDown ||
									CurrentStateKey == PlayerState.DefenderSubmissionFinished ||
									CurrentStateKey == PlayerState.DefenderSubmissionDefence ||
									IsBeclinchedCanAttack;

		public bool IsBeclinchedCanAttack => CurrentStateKey == PlayerState.DefenderSubmissionAttack ||
											CurrentStateKey == PlayerState.DefenderSubmissionReady ||
											CurrentStateKey == PlayerState.DefenderSubmissionHitted;
		public bool IsGroundSkillA => CurrentStateKey == PlayerState.GroundSkillA ||
									CurrentStateKey == PlayerState.GroundFinishedA;
		public bool IsGroundSkillB => CurrentStateKey == PlayerState.GroundSkillB ||
									CurrentStateKey == PlayerState.GroundFinishedB;

		public bool IsClinch => CurrentStateKey == PlayerState.ClinchMove || CurrentStateKey == PlayerState.ClinchTakeDown 
								|| CurrentStateKey == PlayerState.AggressorSubmissionFinished || IsClinchCanAttack;
		public bool IsClinchCanAttack=> CurrentStateKey == PlayerState.AggressorSubmissionAttack 
								|| CurrentStateKey == PlayerState.AggressorSubmissionHitted
								|| CurrentStateKey == PlayerState.AggressorSubmissionReady;

		public bool IsSubmission => IsClinch || IsBeClinched;

	    /// <summary>
	    /// Counts since the last ResetDefence; RecordDefenceHit fills them and IsBreakDefence reads
	    /// them.
	    /// </summary>
	    public int defenceHittedNum;
	    public int defenceHittedDamage;

	    public bool isDoubleHarm;

		public bool isPlayerDodgeSuccess = false;

	    void Start()
		{
			movement = GetComponent<PlayerMovement>();
            fistTouchAnimator = GetComponent<zalderel.cenima.FistTouchAnimator>();
			bodyHitPosition = GetComponentInChildren<BodyHitPosition>();
            warmUpActionAnimator = GetComponentInChildren<zalderel.cenima.WarmUpActionAnimator>();
			cameraManager = GetComponentInChildren<PlayerCameraManager>();
			strategy = GetComponentInChildren<PlayerStrategy>();
			playerColliders = GetComponentInChildren<PlayerColliders>();
			playerDecor = GetComponentInChildren<PlayerDecor>();
			characterShadow = GetComponentInChildren<CharacterShadow>();
			playerSkills = GetComponent<PlayerSkills>();
			ragdollManager = GetComponentInChildren<MLSpace.RagdollManagerHum>();
	    }

		/// <summary>
		/// Events are dropped without notice when no eventHandler is assigned.
		/// </summary>
		public void RaiseOutputEvent(AI.OutputEvent @event) {
			if (this.eventHandler != null) {
				this.eventHandler.Handle(@event);
			}
		}

		public void Log(string message) {
			if (isPlayer) {
				print(message);
			}
		}

		void Update()
		{
			if (this.playerHealth != null)
			{
				this.playerHealth.Update();
			}

			if (this.playerBean == null)
			{
				return;
			}
			if (mpUpdate == null)
			{
				// Created once playerBean exists, so the interval is fixed by the stamina value at
				// that moment; for example, stamina 100 gives 1 / (12 + 1) = 1/13, about 0.077.
				mpUpdate = new TimeAcc(1 / (12 + this.playerBean.stamina * 0.01f));
			}

			// Adds one MP each time the accumulator reports a completed interval.
			if (mpUpdate.Update())
			{
				this.playerHealth.AddMP(1);
			}
		}

		public void HideModel()
		{
			GameObjectHelper.UIHide(transform);
		}

		public void ShowModel()
		{
			GameObjectHelper.UIShow(transform);
			// Showing the model also hides this fighter's camera.
			cameraManager.HideCamera();
		}

	    public void ResetDefence()
	    {
	        defenceHittedDamage = 0;
	        defenceHittedNum = 0;
	    }

	    public bool IsBreakDefence()
	    {
	        // The player's guard never breaks here; only the opponent's can.
	        if (isPlayer)
	        {
	            return false;
	        }
	        // Breaks when the hit count reaches defend_break_times or when damage taken while
	        // defending, as a fraction of current health, reaches defend_break_harm; for example,
	        // 30 damage against 100 health gives 0.3.
	        return defenceHittedNum >= Sheet.ShGlobal.G.defend_break_times ||
	               (float) defenceHittedDamage / playerHealth.CurrentHealth >= Sheet.ShGlobal.G.defend_break_harm;
	    }

	    public void RecordDefenceHit(int damage)
	    {
	        defenceHittedNum++;
	        defenceHittedDamage += damage;
	    }

		public void StartRagdoll()
		{
			this.ragdollManager.StartRagdoll();	
		}
	}
}
