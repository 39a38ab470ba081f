using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the AI's guard: it drops by itself after a while.
    /// </summary>
    public class DefenceAutoExit : Defence
    {
        public const float Duration = 0.8f;

        public DefenceAutoExit(PlayerStateSystem system) : base(system)
        {
        }

        public override void Update()
        {
            if (Elapsed >= Duration)
            {
                ChangeState(PlayerState.Ready);
            }
        }
    }
}
