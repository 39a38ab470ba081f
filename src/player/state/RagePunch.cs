/*
 * Runs a rage punch skill like an attack. Enter stores the skill name as the last attack, caches
 * both positions, clears the hit flag and plays the skill. Update checks for hits and returns to
 * Ready at the action's end.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// a rage punch skill: the skill's action, which lands like an attack and cannot be cut short.
    /// </summary>
    public class RagePunch : BaseStand
    {
        public RagePunch(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            string skill = Arg(args, 0, "ragepunch_1");
            context.lastAttackAction = skill;
            // Recorded as Attacking, not RagePunch, so later reads of LastAttackPlayerState do not
            // tell it apart from a normal attack.
            context.LastAttackPlayerState = PlayerState.Attacking;
            context.CacheLastActionPosition();
            context.opponent.CacheLastActionPosition();
            context.playerColliders.isHitTarget = false;
            PlayAction(skill);
        }

        public override void Update()
        {
            UpdateHit(context.lastAttackAction, false);
            if (IsActionEnd)
            {
                ChangeState(PlayerState.Ready);
            }
        }

        /// <summary>
        /// Unlike Attacking, it gives no early exit at HitTime.
        /// </summary>
        public override bool CanChangeState()
        {
            return false;
        }
    }
}
