/*
 * Runs a single step. Enter plays the step animation and moves one default step length over the
 * default step time. Update returns to Ready once that time has passed and movement has stopped.
 */
using UnityEngine;
using playerstate;
using player;
using Game;

namespace Player.state
{
    /// <summary>
    /// one step; any action may cut it short.
    /// </summary>
    public class Move : BaseStand
    {
        public Move(PlayerStateSystem system) : base(system)
        {
        }

        public override void Enter(object[] args)
        {
            base.Enter(args);
            PlayerDirection dir = Arg(args, 0, PlayerDirection.FORWARD);
            PlayAction(AnimParam.Move(dir));
            context.movement.Move(dir, PlayerMovement.DefaultOneStepLength, PlayerMovement.DefaultOneStepTime);
        }

        public override void Update()
        {
            if (Elapsed >= PlayerMovement.DefaultOneStepTime && !context.movement.isMoving)
            {
                ChangeState(PlayerState.Ready);
            }
        }

        /// <summary>
        /// Every signal, even one Ready refuses, stops the step and moves to Ready, which then
        /// handles the signal and gives its answer.
        /// </summary>
        public override bool Input(InputSignal signal, object[] parms)
        {
            context.movement.StopMove();
            ChangeState(PlayerState.Ready);
            return machine.CurrentState.Input(signal, parms);
        }
    }
}
