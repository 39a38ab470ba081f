namespace Jalrinor.Ai.BehaviorTree
{
    /// <summary>
    /// the result of a node's tick.
    /// </summary>
    public enum NodeStatus
    {
        Success,
        Failure,
        Running
    }
}
