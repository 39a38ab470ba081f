using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// no fight: the fighter does nothing and takes no input.
    /// </summary>
    public class None : AbsAnimationState
    {
        public None(PlayerStateSystem system) : base(system)
        {
        }

        /// <summary>
        /// Inputs are refused and blows miss through the base defaults.
        /// </summary>
        public override bool CanChangeState()
        {
            return false;
        }
    }
}
