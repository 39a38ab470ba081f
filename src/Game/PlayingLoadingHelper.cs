/*
 * Loads the fight scene. PreLoad queues the config singletons, match player assembly, scene init,
 * the light pillar, state-machine start-up, a page warm-up and sound preloading, then defers to
 * the base PreLoad. OnFinished logs analytics in Flurry and starts the match, either through the
 * pre-fight camera or, in the tutorial, by ending the show-girl intro directly. TestLoad and
 * AnimationTestLoad run the same sequence in their own coroutine; the latter also fixes the skill
 * list and hooks the game start.
 */
using Player;
using brinenor.ui;
using brinenor.scene;
using UI.DALMEDOR;
using zalderel.cenima;
using yX.Cs;
using UnityEngine;
using jalriNor.Unity;
using System.Collections;
using DG.Tweening;
using System.Reflection;
using static R;
using System.Collections.Generic;

namespace Game
{
    public class PlayingLoadingHelper : BaseLoadingHelper<PlayingLoadingHelper>
    {
        public void TestLoad()
        {
            StartCoroutine(TestLoadC());
        }

        IEnumerator TestLoadC()
        {
            var customPreLoad = PreLoad();
            
            // Drives PreLoad by hand and passes through each yielded value, so Unity still applies
            // its waits; OnFinished only runs after the enumerator is exhausted.
            while (customPreLoad.MoveNext())
            {
                yield return customPreLoad.Current;
            }

            OnFinished();
        }

        public void AnimationTestLoad()
        {
            StartCoroutine(AnimationTestLoadC());
        }

        IEnumerator AnimationTestLoadC()
        {
            var customPreLoad = PreLoad();
            while (customPreLoad.MoveNext()) {
                yield return customPreLoad.Current;
            }
            OnFinished();
            // Produces the comma-separated list clinch_1,clinch_2,ragepunch_1 through ragepunch_6,
            // eight names in all.
            Database.BFPlayer.skill_1 = string.Format("{0},{1},{2},{3},{4},{5},{6},{7}",
                new object[] {"clinch_1", "clinch_2", "ragepunch_1", "ragepunch_2", 
                    "ragepunch_3", "ragepunch_4", "ragepunch_5", "ragepunch_6"});

            ShowGirl.Instance.End();
            // Runs when the game starts: the enemy AI is switched off and the animation test
            // dialog is shown instead.
            GameLoop.Instance.onStartGame = () =>
            {
                // 使得AI不会发动攻击
                GameContext.Instance.AIEnemy.on = false;

                PageManager.Instance.Show<DialogAnimationTest>();
            };
        }

        public override IEnumerator PreLoad()
        {
            AddProcess(() =>
            {
                _ = DebugConfig.Instance;
            });

            AddProcess(() =>
            {
                _ = GlobalConfig.Instance;
            });

            AddProcess(() =>
            {
                _ = SdConfig.Instance;
            });

            AddProcess(() =>
            {
                _ = BFController.Instance;
                _ = UnityHandler.Instance;
            });

            AddProcess(Singleton<MatchPlayerContextAssemble>.Instance.AssemblePlayer);
            AddProcess(Singleton<SceneInit>.Instance.Init);

            AddProcess(ShowLightPillar());
            AddProcess(StartPlayerStateMachine());
            AddProcess(PreLoadUI());
            AddProcess(PreloadSound());

            return base.PreLoad();
        }

        IEnumerator ShowLightPillar()
        {
            yield return new WaitForSeconds(0.1f);
            LightPillarInfo.Instance.Show();
        }

        IEnumerator PreloadSound()
        {
            // Reads every public field of Sound through a fresh instance, so instance fields
            // resolve too; only values that are strings are passed to GetAudio. All lookups happen
            // in one frame, before the single yield.
            var fields = typeof(Sound).GetFields();
            var sounds = new Sound();
            foreach (var field in fields)
            {
                var sound = field.GetValue(sounds);
                if (sound is string)
                {
                    SoundManager.Instance.GetAudio(sound as string);
                }
            }

            yield return null;
        }

        IEnumerator PreLoadUI()
        {
            yield return null;
            float duration = 0.1f;

            PageManager.Instance.Show<PageLadder>(
                PageLadder.PageLadderShowMode.FromCareer);
            yield return new WaitForSeconds(duration);
        }

        IEnumerator StartPlayerStateMachine()
        {
            yield return new WaitForSeconds(0.1f);
            GameContext.Instance.context1.playerController.StartStateMachine();       
            GameContext.Instance.context2.playerController.StartStateMachine();
        }

        public override void OnFinished()
        {
            base.OnFinished();

            PageManager.Instance.GetPage<PageEffect>().Show();
            
            DoodlePlatform.FlushNotify();

            Flurry();

            GameContext.Instance.Reset();

            SoundManager.Instance.TurnBgMusic(true);
            SoundManager.Instance.SettingBgm(BFSetting.ToggleMusic);
            SoundManager.Instance.SettingSfx(BFSetting.ToggleSfx);

            // Outside the tutorial the pre-fight camera starts the match. In the tutorial all
            // pages are closed and the show-girl intro is ended after isEnd is cleared.
            if (!GlobalData.Instance.isTutorLevel)
            {
				PreFightCamera.Instance.Go();
            }
            else
            {
                ShowGirl.Instance.isEnd = false;
                PageManager.Instance.CloseAll();
                ShowGirl.Instance.End();
            }
        }
        static void Flurry()
        {
            // enemyChooseBean must be set before OnFinished. Career mode also logs CareerEnter,
            // but only on the chosen chapter's first level; the scene success event is logged in
            // every mode.
            var beanId = GlobalData.Instance.enemyChooseBean.uid;
            if (Database.BFTemp.IsQuickPlay)
            {
                Singleton<FlurryLogger>.Instance.QuickPlayEnter(beanId);
            }
            else
            {
                Singleton<FlurryLogger>.Instance.CareerLevelPlayEnter(beanId);
            }

            if (!Database.BFTemp.IsQuickPlay && Database.BFCareer.IsFirstLevel(Database.BFTemp.ChapterChoose))
            {
                Singleton<FlurryLogger>.Instance.CareerEnter(Database.BFTemp.ChapterChoose.ToString());
            }

            Singleton<FlurryLogger>.Instance.LoadPlaySceneSuccess();
        }
    }
}
