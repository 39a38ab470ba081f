using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the match is over: the winner cheers, the loser is down.
    /// </summary>
    public class End : AbsAnimationState
    {
        public End(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // True plays "win"; a missing or non-bool argument plays "lose".
            PlayAction(Arg(args, 0, false) ? "win" : "lose");
        }

        /// <summary>
        /// Never leaves by itself.
        /// </summary>
        public override void Update()
        {

        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
