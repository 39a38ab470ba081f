/*
 * Checks the loading helper's process queue and the singleton base classes under the test engine
 * loop. Four small subclasses give the generic bases concrete types: a loading helper, a singleton
 * that marks itself don't-destroy in Awake before the base runs, a plain scene singleton and a
 * global singleton. The loading test queues a callback, a routine and a weighted process, then
 * steps PreLoad itself so that Progress can be sampled between frames. The singleton tests check
 * how Instance finds or makes its object and what happens to duplicates, including across a scene
 * load.
 */
using System.Collections;
using System.Collections.Generic;
using brinenor.scene;
using jalriNor.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoadingHelperUnderTest : BaseLoadingHelper<LoadingHelperUnderTest>
    {
    }

    public class KeptSingleton : SingletonScript<KeptSingleton>
    {
        protected override void Awake()
        {
            IsDontDestroy = true;
            base.Awake();
        }
    }

    public class SceneSingleton : SingletonScript<SceneSingleton>
    {
    }

    public class GlobalUnderTest : GlobalSingletonScript<GlobalUnderTest>
    {
    }

    public class SceneLoadingTests : GameTest
    {
        /// <summary>
        /// A process that reports 0.5 after its first frame and 1 at the end. Its weight of 2 makes
        /// that half worth a quarter of a total weight of 4.
        /// </summary>
        class HalfWayProcess : IProcess
        {
            public List<string> log;
            float progress;

            public IEnumerator Excec()
            {
                log.Add("half-way start");
                progress = 0.5f;
                yield return null;
                progress = 1f;
                log.Add("half-way end");
            }

            public float GetProgress() { return progress; }

            public int GetWeight() { return 2; }
        }

        /// <summary>
        /// Logs one entry and yields once for each of n frames.
        /// </summary>
        static IEnumerator Steps(List<string> log, int n)
        {
            for (int i = 0; i < n; i++)
            {
                log.Add("step " + i);
                yield return null;
            }
        }

        [Fact]
        public void LoadingHelperRunsItsProcessesInOrderAndWeighsTheirProgress()
        {
            List<string> log = new List<string>();
            LoadingHelperUnderTest helper = LoadingHelperUnderTest.Instance;
            // The processes run in the order they are added, as the log checks.
            helper.AddProcess(() => log.Add("callback"));
            helper.AddProcess(Steps(log, 2));
            helper.AddProcess(new HalfWayProcess { log = log });
            List<float> seen = new List<float>();
            // Time.timeScale is changed before loading, and the helper leaves it at 1 once done.
            Time.timeScale = 0.5f;
            // Record drives PreLoad itself, so Progress is sampled after each step.
            helper.StartCoroutine(Record(helper, seen));
            Assert.True(RunUntil(() => helper.Progress >= 1f));

            Assert.Equal(new[] { "callback", "step 0", "step 1", "half-way start", "half-way end" }, log);
            Assert.Equal(1f, Time.timeScale);
            // Weights 1, 1 and 2: the half-way process counts for half of the whole.
            Assert.Contains(0.25f, seen);
            // The callback and the routine give 1 + 1 of 4, and half of the weight-2 process adds
            // 0.25, making 0.75.
            Assert.Contains(0.5f + 2 * 0.5f / 4, seen);
            // Progress never goes down between samples.
            for (int i = 1; i < seen.Count; i++) Assert.True(seen[i] >= seen[i - 1]);
        }

        static IEnumerator Record(LoadingHelperUnderTest helper, List<float> seen)
        {
            IEnumerator e = helper.PreLoad();
            // Forwarding Current passes each wait of PreLoad on to the running coroutine.
            while (e.MoveNext())
            {
                seen.Add(helper.Progress);
                yield return e.Current;
            }
            // Takes the last sample once PreLoad has finished.
            seen.Add(helper.Progress);
        }

        [Fact]
        public void CoroutineProcessFinishesOnlyWhenItsRoutineEnds()
        {
            List<string> log = new List<string>();
            CoroutineProcess process = new CoroutineProcess(Steps(log, 3));
            IEnumerator run = process.Excec();
            int frames = 0;
            while (run.MoveNext())
            {
                // Progress stays at 0 until the routine's three steps are logged.
                if (log.Count < 3) Assert.Equal(0f, process.GetProgress());
                frames++;
            }
            Assert.Equal(3, log.Count);
            Assert.Equal(1f, process.GetProgress());
            // Excec yields four times for a three-step routine.
            Assert.Equal(4, frames);

            // A null routine still ends with progress 1.
            CoroutineProcess empty = new CoroutineProcess(null);
            IEnumerator none = empty.Excec();
            while (none.MoveNext()) { }
            Assert.Equal(1f, empty.GetProgress());
        }

        [Fact]
        public void SingletonScriptFindsItsObjectOrMakesOne()
        {
            GameObject named = new GameObject("_SceneSingleton");
            SceneSingleton first = SceneSingleton.Instance;
            // Instance takes up the existing object named with an underscore before the type name.
            Assert.Same(named, first.gameObject);

            // A later one in the scene takes over and the old component goes.
            SceneSingleton second = new GameObject("other").AddComponent<SceneSingleton>();
            EngineLoop.Frame();
            Assert.Same(second, SceneSingleton.Instance);
            Assert.True(first == null);
            Assert.False(named == null);

            // The kept singleton makes its own underscore-named object. A duplicate added before a
            // scene load is gone a frame after it, while the first instance survives.
            KeptSingleton kept = KeptSingleton.Instance;
            Assert.Equal("_KeptSingleton", kept.name);
            GameObject duplicate = new GameObject("duplicate");
            duplicate.AddComponent<KeptSingleton>();
            Application.LoadLevel("Next");
            EngineLoop.Frame();
            Assert.True(duplicate == null);
            Assert.False(kept == null);
            Assert.Same(kept, KeptSingleton.Instance);
        }

        [Fact]
        public void GlobalSingletonSurvivesScenesAndDestroysADuplicate()
        {
            // The global singleton survives LoadLevel without a frame. A later duplicate's whole
            // object is destroyed after a frame, and Instance stays the first.
            GlobalUnderTest global = GlobalUnderTest.Instance;
            Assert.Equal("_GlobalUnderTest", global.name);
            Application.LoadLevel("Next");
            Assert.False(global == null);

            GameObject duplicate = new GameObject("duplicate");
            duplicate.AddComponent<GlobalUnderTest>();
            EngineLoop.Frame();
            Assert.True(duplicate == null);
            Assert.Same(global, GlobalUnderTest.Instance);
        }
    }
}
