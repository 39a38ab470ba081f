namespace Jalrinor.Ai.BehaviorTree.Evaluaters
{
    /// <summary>
    /// the condition of a node.
    /// </summary>
    public abstract class Evaluater
    {
        public abstract bool Evaluate(IInput input);
    }
}
