/*
 * A leaf node whose optional condition decides whether it can be chosen. Ticks and transitions go
 * straight to its ticker.
 */
using Jalrinor.Ai.BehaviorTree.Evaluaters;
using Jalrinor.Ai.BehaviorTree.Tickers;

namespace Jalrinor.Ai.BehaviorTree.Nodes
{
    /// <summary>
    /// a leaf: runs its ticker when its evaluater holds.
    /// </summary>
    public class ActionNode : Node
    {
        private Evaluater evaluater;
        private Ticker ticker;

        public ActionNode(Evaluater evaluater, Ticker ticker)
        {
            this.evaluater = evaluater;
            this.ticker = ticker;
        }

        protected override bool DoEvaluate(IInput input)
        {
            // With no evaluater, the node can always run, as long as Node.Evaluate finds it
            // enabled.
            return evaluater == null || evaluater.Evaluate(input);
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            // The ticker must be set, and its status becomes this node's status.
            return ticker.Tick(input, output);
        }

        public override void Transition(IInput input, IOutput output)
        {
            ticker.Transition(input, output);
        }
    }
}
