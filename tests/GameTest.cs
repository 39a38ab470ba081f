using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// Each test starts on a fresh player with its own saved game.
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// A new directory per test instance; xUnit makes one per test, and the tests run one at a
        /// time since they share static state.
        /// </summary>
        protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            // The engine is reset and the singletons forgotten before the data path is set, so
            // this test's player reads and writes only its own directory.
            EngineLoop.Reset();
            ForgetGlobalSingletons();
            Application.persistentDataPath = dataDir;
        }

        public virtual void Dispose()
        {
            EngineLoop.Reset();
            // Deleted with everything saved in it.
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }

        /// A global singleton keeps its instance for the whole run of the game; a new test's player starts without them.
        static void ForgetGlobalSingletons()
        {
            // Singletons are looked for in the library's assembly and this one.
            foreach (Assembly a in new[] { typeof(jalriNor.Unity.GlobalSingletonScript<>).Assembly, typeof(GameTest).Assembly })
                foreach (Type t in a.GetTypes())
                    for (Type b = t.BaseType; b != null; b = b.BaseType)
                        if (b.IsGenericType && !b.ContainsGenericParameters && b.GetGenericTypeDefinition() == typeof(jalriNor.Unity.GlobalSingletonScript<>))
                            b.GetField("isInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            // The data sheets load once a run, with the global SdConfig.
            typeof(SdConfig).GetField("isInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        }

        /// Runs frames until the condition holds, at most the given seconds.
        protected static bool RunUntil(Func<bool> done, float seconds = 10f)
        {
            // At most seconds / Step frames; with a step of 0.02, 10 s is 500 frames.
            for (int i = 0; i < seconds / EngineLoop.Step && !done(); i++) EngineLoop.Frame();
            // Checked again, so a condition met on the last frame still counts.
            return done();
        }
    }
}
