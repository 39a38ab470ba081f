/*
 * the aggressor's ground punch plays the given jab, or a random left or right one, and lands it at
 * half the action whether or not it touched. When the action ends it goes back to the submission
 * ready state; no other state may take over, except the ground skill signal.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the aggressor punches the defender on the ground.
    /// </summary>
    public class AggressorSubmissionAttack : AbsAnimationState
    {
        public AggressorSubmissionAttack(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // with no action argument, Random.Range(0, 2) yields 0 or 1, so left and right have
            // even odds.
            string attack = Arg(args, 0, Random.Range(0, 2) == 0 ? AnimParam.attack_ground_left_jab : AnimParam.attack_ground_right_jab);
            context.lastAttackAction = attack;
            context.LastAttackPlayerState = PlayerState.AggressorSubmissionAttack;
            PlayAction(attack);
        }

        public override void Update()
        {
            // passing true makes the blow land without any collider contact.
            UpdateHit(action, true);
            if (IsActionEnd)
            {
                ChangeState(PlayerState.AggressorSubmissionReady);
            }
        }

        /// <summary>
        /// the blow that fills the ground skill's energy starts the skill at once.
        /// </summary>
        public override bool Input(InputSignal signal, object[] parms)
        {
            if (signal != InputSignal.GroundSkill)
            {
                return false;
            }
            ChangeState(PlayerState.GroundSkillA);
            return true;
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
