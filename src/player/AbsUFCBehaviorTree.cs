using UnityEngine;
using Player;

namespace player
{
    public abstract class AbsUFCBehaviorTree : Jalrinor.Ai.BehaviorTree.AbsBehaviorTree
    {
        /// <summary>
        /// The player context.
        /// </summary>
        public Player.PlayerContext context;

        /// <summary>
        /// the behavior tree whether on.
        /// </summary>
        public bool on;

        /// <summary>
        /// the behavior tree update something.
        /// </summary>
        public abstract void UpdateAI();

        /// <summary>
        /// start the behavior tree.
        /// </summary>
        public void Ready()
        {
            this.on = true;
        }
    }
}
