/*
 * A priority selector. Evaluation stores the first child, in array order, that is enabled and
 * whose condition holds. Tick runs that stored pick, first sending Transition to a different child
 * that was still running. Evaluate must come before Tick in every cycle.
 */
using Jalrinor.Ai.BehaviorTree.Evaluaters;

namespace Jalrinor.Ai.BehaviorTree.Nodes
{
    /// <summary>
    /// a priority selector: runs the first child that can run; when the choice changes, the child left behind gets its transition.
    /// </summary>
    public class SelectorNode : Node
    {
        private Evaluater evaluater;
        private Node[] children;
        private Node selected;
        private Node last;

        public SelectorNode(params Node[] children) : this(null, children)
        {
        }

        public SelectorNode(Evaluater evaluater, params Node[] children)
        {
            this.evaluater = evaluater;
            this.children = children;
        }

        protected override bool DoEvaluate(IInput input)
        {
            // Cleared first so that a failed evaluation leaves no stale pick for the next Tick.
            selected = null;
            if (evaluater != null && !evaluater.Evaluate(input))
            {
                return false;
            }
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].Evaluate(input))
                {
                    selected = children[i];
                    return true;
                }
            }
            return false;
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            // Example: child A returned Running last tick and B is picked now, so A transitions
            // and then B ticks.
            if (last != null && last != selected)
            {
                last.Transition(input, output);
            }
            last = selected;
            if (selected == null)
            {
                return NodeStatus.Failure;
            }
            NodeStatus status = selected.Tick(input, output);
            if (status != NodeStatus.Running)
            {
                // A finished child needs no later transition, so it is forgotten.
                last = null;
            }
            return status;
        }

        public override void Transition(IInput input, IOutput output)
        {
            if (last != null)
            {
                last.Transition(input, output);
                last = null;
            }
        }
    }
}
