namespace Jalrinor.Ai.BehaviorTree.Tickers
{
    /// <summary>
    /// the action of a leaf node.
    /// </summary>
    public abstract class Ticker
    {
        /// <summary>
        /// do the action once.
        /// </summary>
        public abstract NodeStatus Tick(IInput input, IOutput output);

        /// <summary>
        /// leave the action because another node was chosen.
        /// </summary>
        public abstract void Transition(IInput input, IOutput output);
    }
}
