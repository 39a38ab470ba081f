namespace Jalrinor.Ai.BehaviorTree.Tickers
{
    /// <summary>
    /// an action that does nothing: a node with it only holds its branch (wait while its condition holds).
    /// </summary>
    public class TickerNONE : Ticker
    {
        public override NodeStatus Tick(IInput input, IOutput output)
        {
            return NodeStatus.Success;
        }

        public override void Transition(IInput input, IOutput output)
        {
        }
    }
}
