/*
 * Runs the reel after a landed blow. Enter counts the hit in the strategy, plays the matching hit
 * reaction and applies the damage. The state returns to Ready when that action ends, and it cannot
 * be interrupted.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// a blow landed: the fighter takes its damage and reels.
    /// </summary>
    public class HittedState : BaseStand
    {
        public HittedState(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            string attack = Arg(args, 0, AnimParam.attack_jab_left);
            context.strategy.hittedNum++;
            PlayAction(AnimParam.Attack2HittedName(attack));
            TakeDamage(attack);
        }

        public override void Update()
        {
            if (IsActionEnd)
            {
                ChangeState(PlayerState.Ready);
            }
        }

        public override void Hitted(string attackAction)
        {
            // A further blow during the reel runs Enter again, so base.Enter repeats, the hit is
            // counted and damages again, and the reaction restarts.
            Enter(new object[] { attackAction });
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
