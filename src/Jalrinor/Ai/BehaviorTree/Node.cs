namespace Jalrinor.Ai.BehaviorTree
{
    /// <summary>
    /// a node of the behavior tree: it is chosen when it is enabled and its evaluation holds, then ticked.
    /// </summary>
    public abstract class Node
    {
        /// <summary>
        /// a disabled node is never chosen.
        /// </summary>
        public bool enable = true;

        /// <summary>
        /// whether the node can run now.
        /// </summary>
        public bool Evaluate(IInput input)
        {
            return enable && DoEvaluate(input);
        }

        protected abstract bool DoEvaluate(IInput input);

        /// <summary>
        /// run the node once.
        /// </summary>
        public abstract NodeStatus Tick(IInput input, IOutput output);

        /// <summary>
        /// the node stops running because another one was chosen.
        /// </summary>
        public abstract void Transition(IInput input, IOutput output);
    }
}
