namespace Jalrinor.Ai.BehaviorTree
{
    /// <summary>
    /// what the behavior tree reads: the world as the agent sees it.
    /// </summary>
    public interface IInput
    {
    }
}
