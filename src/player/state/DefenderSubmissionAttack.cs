/*
 * The defender punches from below. Enter picks the jab, records it and this state as the last
 * attack, and plays it. Update runs the hit check each frame and returns to
 * DefenderSubmissionReady when the animation ends.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the defender punches back from under the aggressor.
    /// </summary>
    public class DefenderSubmissionAttack : AbsAnimationState
    {
        public DefenderSubmissionAttack(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // A caller may name the jab. Without one, Random.Range with int bounds 0 and 2 gives 0
            // or 1, so the left and right jabs are each chosen about half the time. The random
            // draw runs even when an argument is given.
            string attack = Arg(args, 0, Random.Range(0, 2) == 0 ? AnimParam.defender_attack_ground_left_jab : AnimParam.defender_attack_ground_right_jab);
            context.lastAttackAction = attack;
            context.LastAttackPlayerState = PlayerState.DefenderSubmissionAttack;
            PlayAction(attack);
        }

        public override void Update()
        {
            UpdateHit(action, true);
            if (IsActionEnd)
            {
                ChangeState(PlayerState.DefenderSubmissionReady);
            }
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
