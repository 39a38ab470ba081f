using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the AI's guard on the ground: it drops by itself after a while.
    /// </summary>
    public class DefenderSubmissionAutoExitDefence : DefenderSubmissionDefence
    {
        public DefenderSubmissionAutoExitDefence(PlayerStateSystem system) : base(system)
        {
        }

        public override void Update()
        {
            if (Elapsed >= DefenceAutoExit.Duration)
            {
                ChangeState(PlayerState.DefenderSubmissionReady);
            }
        }
    }
}
