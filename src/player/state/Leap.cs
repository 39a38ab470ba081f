/*
 * Runs a leap. Enter plays the jump animation for the direction and moves the fighter by the
 * distance and duration the move table gives for that animation name, then tells the strategy. The
 * leap cannot be cut short and returns to Ready when the action ends.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// a leap in a direction: it runs to its end.
    /// </summary>
    public class Leap : BaseStand
    {
        public Leap(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            // Without an argument, the leap goes back.
            PlayerDirection dir = Arg(args, 0, PlayerDirection.BACK);
            string leap = AnimParam.MoveJump(dir);
            PlayAction(leap);
            var move = SdConfig.Instance.shMove.GetBean(leap);
            context.movement.Move(dir, move.dis, move.duration);
            context.strategy.OnLeap(dir);
        }

        public override void Update()
        {
            if (IsActionEnd)
            {
                ChangeState(PlayerState.Ready);
            }
        }

        public override bool CanChangeState()
        {
            return false;
        }
    }
}
