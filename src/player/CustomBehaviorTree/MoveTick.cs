/*
 * a behaviour tree leaf that, each time it is ticked, sends one move signal in the direction it
 * was built with to the fighter's controller and reports success; its transition does nothing.
 */
using Player;
using Jalrinor.Ai.BehaviorTree;
using Jalrinor.Ai.BehaviorTree.Tickers;

namespace player.CustomBehaviorTree
{
    /// <summary>
    /// one step in a direction.
    /// </summary>
    public class MoveTick : Ticker
    {
        private PlayerDirection playerDirection;

        public MoveTick(PlayerDirection playerDirection)
        {
            this.playerDirection = playerDirection;
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            AIBoxerInput aiInput = input as AIBoxerInput;
            // the tick reports success without looking at what the controller did with the signal.
            aiInput.context.playerController.Input(InputSignal.Move, playerDirection);
            return NodeStatus.Success;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }
}
