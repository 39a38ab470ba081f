namespace Jalrinor.Ai.BehaviorTree
{
    /// <summary>
    /// what the behavior tree writes: the agent's decision, when it is not sent at once.
    /// </summary>
    public interface IOutput
    {
    }
}
