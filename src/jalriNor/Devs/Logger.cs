using UnityEngine;

namespace jalriNor.Devs
{
    /// The game's log: debug lines and errors go to the Unity log.
    public class Logger
    {
        public static void D(object message)
        {
            Debug.Log(message);
        }

        public static void E(object message)
        {
            Debug.LogError(message);
        }
    }
}
