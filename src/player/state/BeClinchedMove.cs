using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the opponent grabs this fighter: it waits for the take-down or the push back.
    /// </summary>
    public class BeClinchedMove : AbsAnimationState
    {
        public BeClinchedMove(PlayerStateSystem system) : base(system)
        {
        }

        /// <summary>
        /// Hitted keeps the default, so blows miss while held.
        /// </summary>
        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction(AnimParam.defence_clinch_hold_move);
        }

        /// <summary>
        /// Empty: it never leaves by itself; the grabber's state moves it on, as ClinchTakeDown
        /// does.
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
