using System;
using UnityEngine;

namespace Host
{
    /// What each scene of the game held and the code finds: the start builds it when the scene loads.
    public static class Scenes
    {
        public const string First = "Launch";

        public static void Build(string scene)
        {
            switch (scene)
            {
                case First:
                    Add(new GameObject("GameLaunch"), "Game.GameLaunch");
                    break;
            }
        }

        /// Adds the game's component by name; a class not in the build yet is said and skipped.
        static Component Add(GameObject go, string type)
        {
            Type t = Type.GetType(type + ", Game");
            if (t == null)
            {
                Console.WriteLine("(" + type + " is not in the build yet)");
                return null;
            }
            return go.AddComponent(t);
        }
    }
}
