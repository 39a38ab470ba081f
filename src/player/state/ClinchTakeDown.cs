/*
 * The clinch take-down runs as two instances of this state, one on each fighter. The aggressor
 * enters with no argument and drives the defender in with true, and both play the throw chosen by
 * the clinch signal. When the aggressor's animation ends, it deals the damage and runs the
 * callbacks. If the game is still on, it moves both fighters into the submission ready states, and
 * a player defender is handed to ClinchLogic.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the take-down: the aggressor (no argument) throws the defender (argument true) to the ground; where they land the submission starts.
    /// </summary>
    public class ClinchTakeDown : AbsAnimationState
    {
        public ClinchTakeDown(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // A missing argument gives false, so a plain ChangeState to this state makes the
            // aggressor.
            isDefender = Arg(args, 0, false);
            // For example, with clinchSignal Clinch2 the aggressor plays "attack_clinch_2" and the
            // defender "defence_clinch_2"; any other signal gives the "clinch_1" pair.
            string skill = GameContext.Instance.clinchSignal == InputSignal.Clinch2 ? "clinch_2" : "clinch_1";
            PlayAction((isDefender ? "defence_" : "attack_") + skill);
            if (!isDefender)
            {
                context.lastAttackAction = skill;
                // The defender plays its half from its own Enter; its Update returns at once, so
                // the damage is dealt only once per take-down.
                context.opponent.stateSystem.machine.ChangeState(PlayerState.ClinchTakeDown, true);
            }
        }

        public override void Update()
        {
            // Only the aggressor resolves, only after its animation ends, and only while the
            // machine still holds this state and the game is on.
            if (isDefender || !IsActionEnd || machine.CurrentKey != PlayerState.ClinchTakeDown || GameLoop.Instance.isGameOver)
            {
                return;
            }
            PlayerContext defender = context.opponent;
            defender.stateSystem.SufferDamage(context.lastAttackAction);
            if (system.customFightCallbackImpl != null)
            {
                system.customFightCallbackImpl.OnClinchTakeDownLanded(context, GameContext.Instance.isClinchPerfect);
                system.customFightCallbackImpl.CheckIsDead(defender, context.lastAttackAction);
            }
            // isGameOver is read again after the damage and callbacks. If these ended the game,
            // neither fighter enters the ground phase.
            if (GameLoop.Instance.isGameOver)
            {
                return;
            }
            ChangeState(PlayerState.AggressorSubmissionReady);
            defender.stateSystem.machine.ChangeState(PlayerState.DefenderSubmissionReady);
            context.RaiseOutputEvent(AI.OutputEvent.AggressorSubmissionReady);
            if (system.customFightCallbackImpl != null)
            {
                system.customFightCallbackImpl.OnAggressorClinchReady(context);
                system.customFightCallbackImpl.OnDefenderClinchReady(defender);
            }
            // Only a player-controlled defender goes through ClinchLogic's be-clinched entry.
            if (defender.isPlayer)
            {
                ClinchLogic.Instance.EnterBeClinched(defender, context);
            }
        }

        private bool isDefender;

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
