/*
 * Builds the AI movement tree in Start and ticks it on each UpdateAI while on is set, passing an
 * AIBoxerInput that wraps the context. The root selector lists a skip node with no action ahead of
 * the retreat, oppress and shirk nodes.
 */
using Jalrinor.Ai.BehaviorTree;
using Jalrinor.Ai.BehaviorTree.Nodes;
using Jalrinor.Ai.BehaviorTree.Evaluaters;
using Jalrinor.Ai.BehaviorTree.Tickers;
using player;
using playerstate;
namespace Player
{
	public class PlayerMoveBehaviorTree : player.AbsUFCBehaviorTree
	{

		AIBoxerInput aiBoxerInput;
		// Use this for initialization
		void Start()
		{
			aiBoxerInput = new AIBoxerInput(context);
			rootNode = NewSimpleAI();
		}

		private RootNode NewSimpleAI()
		{
			var oppress = AINodeHelper.OppressNode();
			var shirk = AINodeHelper.ShirkNode();
		    var retreat = AINodeHelper.RetreatNode();
            var skip = new ActionNode(new SkipEvaluator(),new TickerNONE());
            return new RootNode(
		        new SelectorNode(skip, retreat, oppress, shirk)
		        );
		}

        public override void UpdateAI()
		{
			if (on)
			{
				UpdateTree(aiBoxerInput, null);
			}
		}

        /// <summary>
        /// 防守,被击中, 闪避
        /// </summary>
        class SkipEvaluator : Evaluater
        {
            public override bool Evaluate(IInput input)
            {
                var context = ((AIBoxerInput)input).context;
                // Skip never applies while the opponent can move.
                if(context.opponent.CanMove)
                    return false;
                if (context.stateSystem.currentState is Player.state.Defence)
                {
                    return true;
                }
                if (context.stateSystem.currentState is Player.state.Dodge)
                {
                    return true;
                }

                // Only a ready, human-controlled fighter that can take input is not skipped; every
                // other state is.
                if (context.CurrentStateKey == PlayerState.Ready && context.isPlayer
                    && context.playerController.CanInput())
                {
                    return false;
                }
                return true;
            }
        }
	}
}
