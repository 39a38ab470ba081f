/*
 * Tests the sound managers, the slow-motion effect, the flasher and the config singleton by
 * stepping game time frame by frame through EngineLoop. Each test sets user settings through
 * BFSetting, acts on an instance, then steps frames and checks AudioSource, Time or flasher state.
 * Playing finds a source by clip name, so the checks don't depend on which source a manager
 * picked.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Manager;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SoundAndTimingTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test.
        /// </summary>
        public SoundAndTimingTests()
        {
            DoodlePlatform.Reset();
        }

        /// <summary>
        /// Returns the first source on the object that is playing a clip of this name, or null; a
        /// source with no clip is skipped before its name is read.
        /// </summary>
        static AudioSource Playing(GameObject go, string clip)
        {
            return go.GetComponents<AudioSource>().FirstOrDefault(s => s.isPlaying && s.clip != null && s.clip.name == clip);
        }

        [Fact]
        public void SoundFollowsTheSettingToggles()
        {
            BFSetting.NewUser();
            // Its own object: a global singleton's static outlives the previous test's player.
            SoundManager sound = new GameObject("_SoundManager").AddComponent<SoundManager>();
            sound.TurnBgMusic(true);
            sound.SettingBgm(BFSetting.ToggleMusic);
            sound.SettingSfx(BFSetting.ToggleSfx);
            sound.Play(R.Sound.fx_gold);
            sound.PlayLoop(R.Sound.fx_rope);
            // Kept in variables because Playing stops finding them once they stop, and the later
            // asserts still need these same sources.
            AudioSource bg = Playing(sound.gameObject, "bg_music");
            AudioSource rope = Playing(sound.gameObject, "fx_rope");
            Assert.NotNull(Playing(sound.gameObject, "fx_gold"));
            Assert.False(bg.mute || rope.mute);

            // A one-shot ends with its (blank) clip; the music and the loop go on.
            EngineLoop.Frame();
            Assert.Null(Playing(sound.gameObject, "fx_gold"));
            Assert.True(bg.isPlaying && rope.isPlaying);

            // Switched off in the settings: the music and the loop are muted, new sounds are not played.
            BFSetting.ToggleMusic = false;
            BFSetting.ToggleSfx = false;
            // The changed toggles are passed in again through the same calls as at the start.
            sound.SettingBgm(BFSetting.ToggleMusic);
            sound.SettingSfx(BFSetting.ToggleSfx);
            sound.Play(R.Sound.v_ko);
            Assert.True(bg.mute && rope.mute);
            Assert.Null(Playing(sound.gameObject, "v_ko"));

            sound.StopLoop();
            sound.TurnBgMusic(false);
            Assert.False(bg.isPlaying || rope.isPlaying);
        }

        [Fact]
        public void CrowdCheersDuringTheFightAndHushesWithTheSfxSwitch()
        {
            BFSetting.NewUser();
            EnviromentSound crowd = EnviromentSound.Instance;
            crowd.Run();
            AudioSource cheer = Playing(crowd.gameObject, "fx_cheer");
            Assert.NotNull(cheer);
            EngineLoop.Run(2f);
            Assert.True(cheer.isPlaying);
            Assert.False(cheer.mute);

            BFSetting.ToggleSfx = false;
            // Unlike the manager above, the crowd gets no setting call: one frame is enough for
            // its source to follow the toggle.
            EngineLoop.Frame();
            Assert.True(cheer.mute);

            crowd.End();
            Assert.False(cheer.isPlaying);
        }

        [Fact]
        public void SlowMotionEasesTheTimeScaleBackAndCallsBack()
        {
            TimeScaleEffect effect = TimeScaleEffect.Instance;
            int done = 0;
            effect.SlowMotion(0.5f, 1f, 1f, Ease.Linear, () => done++);
            // The slow scale is applied at once, before any frame runs.
            Assert.Equal(0.5f, Time.timeScale);

            float start = Time.realtimeSinceStartup;
            Assert.True(RunUntil(() => done > 0, 5f));
            // The tween runs on game time, which itself is slowed: one second of it takes longer in real time.
            Assert.True(Time.realtimeSinceStartup - start > 1.2f);
            Assert.Equal(1f, Time.timeScale);
            // Another second of running shows that the callback fired once and not again.
            EngineLoop.Run(1f);
            Assert.Equal(1, done);
        }

        [Fact]
        public void FlasherFlashesAtOnceThenAfterItsCyclingGaps()
        {
            GameObject go = new GameObject("belt");
            go.AddComponent<Renderer>();
            Flasher flasher = go.AddComponent<Flasher>();
            List<float> starts = new List<float>();
            bool was = false;
            // 12 divided by the step size gives 12 seconds of game time.
            for (int i = 0; i < 12 / EngineLoop.Step; i++)
            {
                EngineLoop.Frame();
                bool on = flasher.flashTime > 0;
                // Records only the frame where flashTime turns positive, so each flash counts
                // once.
                if (on && !was) starts.Add(Time.time);
                was = on;
            }
            // A flash lasts 0.25 s; then the gaps run 3, 3, 4 seconds (give or take the frames that step it).
            Assert.Equal(4, starts.Count);
            // Each gap is the 0.25 s flash plus the pause, so flashes start near 0, 3.25, 6.5 and
            // 10.75 s, all within the 12 s run.
            float[] gaps = { 3.25f, 3.25f, 4.25f };
            for (int i = 0; i < gaps.Length; i++) Assert.InRange(starts[i + 1] - starts[i], gaps[i], gaps[i] + 0.1f);
        }

        [Fact]
        public void ConfigPrefabIsBuiltOnceAndKeptAcrossScenes()
        {
            DebugConfig config = DebugConfig.Instance;
            Assert.Equal("DebugConfig", config.name);
            Application.LoadLevel("Main");
            // Unity's == reports a destroyed object as null, so this checks that the object
            // survived the scene load.
            Assert.False(config == null);
            Assert.Same(config, DebugConfig.Instance);
        }
    }
}
