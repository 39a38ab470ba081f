using UnityEngine;
using Jalrinor.Ai.BehaviorTree.Nodes;

namespace Jalrinor.Ai.BehaviorTree
{
    /// <summary>
    /// an agent's behavior tree: each update evaluates the root and ticks it when it can run.
    /// </summary>
    public abstract class AbsBehaviorTree : MonoBehaviour
    {
        /// <summary>
        /// the root of the tree, built by the subclass.
        /// </summary>
        protected RootNode rootNode;

        /// <summary>
        /// evaluate and tick the tree once.
        /// </summary>
        /// <returns>the root's status; failure when nothing could run.</returns>
        public NodeStatus UpdateTree(IInput input, IOutput output)
        {
            if (rootNode == null || !rootNode.Evaluate(input))
            {
                return NodeStatus.Failure;
            }
            return rootNode.Tick(input, output);
        }
    }
}
