/*
 * The defender's way out of the ground skill. With the argument "fail", it plays the fail action
 * and stays in it. Otherwise it plays the finish action and, when that ends and the game is not
 * over, returns to its ready state.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// the defender released from the ground skill gets up; with "fail" it stays down, beaten.
    /// </summary>
    public class GroundFinishedB : AbsAnimationState
    {
        public GroundFinishedB(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            fail = Arg(args, 0, string.Empty) == "fail";
            // With suffix "3" and no argument, this plays "defence_ground_skill3_finish"; with
            // "fail", "defence_ground_skill3_fail".
            PlayAction("defence_ground_skill" + GroundSkillEnterA.suffix + (fail ? "_fail" : "_finish"));
        }

        public override void Update()
        {
            // A failed defender never leaves here from Update, whatever the animation does.
            if (!fail && IsActionEnd && !GameLoop.Instance.isGameOver)
            {
                system.GoReadyAnimState(true);
            }
        }

        private bool fail;

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
