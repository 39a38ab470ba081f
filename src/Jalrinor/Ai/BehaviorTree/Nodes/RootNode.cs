/*
 * Top of a tree. Evaluation, ticking and transition all pass to its single child, so the root's
 * result is always the child's, and the child must not be null.
 */
namespace Jalrinor.Ai.BehaviorTree.Nodes
{
    /// <summary>
    /// the top of a behavior tree: holds one child.
    /// </summary>
    public class RootNode : Node
    {
        private Node child;

        public RootNode(Node child)
        {
            this.child = child;
        }

        protected override bool DoEvaluate(IInput input)
        {
            return child.Evaluate(input);
        }

        public override NodeStatus Tick(IInput input, IOutput output)
        {
            return child.Tick(input, output);
        }

        public override void Transition(IInput input, IOutput output)
        {
            child.Transition(input, output);
        }
    }
}
