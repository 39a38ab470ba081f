// Stand-in for UnityEngine.Time, Application, Screen and Debug: fixed frames, scenes by name, log to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * scale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void Reset()
        {
            scale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
        }
    }

    public enum RuntimePlatform { Android, LinuxPlayer }

    public static class Application
    {
        static readonly List<string> levels = new List<string>();
        static readonly List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();
        public static string loadedLevelName { get; private set; }
        /// <summary>
        /// The index is the order in which names were first entered in this run, not a build index
        /// as in Unity.
        /// </summary>
        public static int loadedLevel { get { return levels.IndexOf(loadedLevelName); } }
        public static bool isLoadingLevel { get { return pending.Count > 0; } }
        /// <summary>
        /// The system temp folder, not a folder kept for the app as in Unity.
        /// </summary>
        public static string persistentDataPath = System.IO.Path.GetTempPath();
        /// <summary>
        /// Always LinuxPlayer here, whatever the host, unlike Unity, which reports the running
        /// platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool quit;

        /// The scene is swapped on the next frame: roots not kept are destroyed, then the start builds the scene.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }
        public static void LoadLevel(string name) { Enter(name); }

        /// A new run of the player: no scene load is waiting.
        internal static void Reset() { pending.Clear(); }

        internal static void Tick()
        {
            if (pending.Count == 0) return;
            KeyValuePair<string, AsyncOperation> next = pending[0];
            pending.RemoveAt(0);
            Enter(next.Key);
            next.Value.finished = true;
        }

        static void Enter(string name)
        {
            EngineLoop.UnloadScene();
            if (!levels.Contains(name)) levels.Add(name);
            loadedLevelName = name;
            if (EngineLoop.SceneBuilder != null) EngineLoop.SceneBuilder(name);
        }

        public static void Quit() { quit = true; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }
}
