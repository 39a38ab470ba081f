using UnityEngine;
using Jalrinor.Ai.BehaviorTree;

namespace player
{
    /// <summary>
    /// what the AI's tree reads: the fighter it steers and the cool-down between its attacks.
    /// </summary>
    public class AIBoxerInput : IInput
    {
        public Player.PlayerContext context;

        private float nextAttackTime;

        public AIBoxerInput(Player.PlayerContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// whether the cool-down since the last attack is over.
        /// </summary>
        public bool IsAttackCoolDownOK()
        {
            return Time.time >= nextAttackTime;
        }

        /// <summary>
        /// an attack was decided: the next one waits the given seconds.
        /// </summary>
        public void UpdateAttackTime(float coolDown)
        {
            nextAttackTime = Time.time + coolDown;
        }
    }
}
