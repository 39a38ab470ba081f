using UnityEngine;

namespace jalriNor.Unity.GameObjects
{
    /// The older name of GameObjectHelper's object helpers: the same helpers, not a copy.
    public static class GameObjectTransformExtensions
    {
        public static void RemoveComponent<T>(GameObject go) where T : Component
        {
            GameObjectHelper.RemoveComponent<T>(go);
        }
    }
}
