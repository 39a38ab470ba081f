using Player;
using Jalrinor.Ai.BehaviorTree.Nodes;
using Jalrinor.Ai.BehaviorTree.Tickers;
using player.CustomBehaviorTree;

namespace player
{
    /// <summary>
    /// the moving branches the AI trees share.
    /// </summary>
    public static class AINodeHelper
    {
        /// <summary>
        /// too far from the opponent: walk or leap at it.
        /// </summary>
        public static ActionNode OppressNode()
        {
            return new ActionNode(new OppressEvaluate(), new OppressTick());
        }

        /// <summary>
        /// too close: step back while the edge of the cage is not behind.
        /// </summary>
        public static SelectorNode ShirkNode()
        {
            return new SelectorNode(new ShirkEvaluate(),
                new ActionNode(new EvaluatorWalkBack(), new MoveTick(PlayerDirection.BACK)),
                new ActionNode(new RetreatJumpLeftEvaluator(), new RetreatLeftOrRightTick()));
        }

        /// <summary>
        /// hit too often or cornered: leap back, or aside when the cage's edge is behind.
        /// </summary>
        public static SelectorNode RetreatNode()
        {
            return new SelectorNode(
                new ActionNode(new JumpBackEvaluator(), new JumpTick(PlayerDirection.BACK)),
                new ActionNode(new RetreatEvaluator(), new RetreatLeftOrRightTick()));
        }
    }
}
