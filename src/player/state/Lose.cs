using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the loser of a round on time: it hangs its head until the next round.
    /// </summary>
    public class Lose : AbsAnimationState
    {
        public Lose(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayAction("lose");
        }

        /// <summary>
        /// Empty, so only an outside change ends it.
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
