using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// Each test starts on a fresh player with its own saved game.
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            EngineLoop.Reset();
            Application.persistentDataPath = dataDir;
        }

        public virtual void Dispose()
        {
            EngineLoop.Reset();
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }

        /// Runs frames until the condition holds, at most the given seconds.
        protected static bool RunUntil(Func<bool> done, float seconds = 10f)
        {
            for (int i = 0; i < seconds / EngineLoop.Step && !done(); i++) EngineLoop.Frame();
            return done();
        }
    }
}
