using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// a standing state: a blow that reaches it hurts.
    /// </summary>
    public abstract class BaseStand : AbsAnimationState
    {
        protected BaseStand(PlayerStateSystem system) : base(system)
        {
        }

        /// <summary>
        /// Any blow reaching a standing state lands; the hit state gets the attack's name.
        /// </summary>
        public override void Hitted(string attackAction)
        {
            ChangeState(PlayerState.Hitted, attackAction);
        }
    }
}
