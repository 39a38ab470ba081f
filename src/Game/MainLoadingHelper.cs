using System.Collections;
using UI.DALMEDOR;
using zalderel.cenima;
using UnityEngine;
using yX.Cs;
using jalriNor.Unity;

namespace Game
{
    public class MainLoadingHelper : brinenor.scene.BaseLoadingHelper<MainLoadingHelper>
    {
        public override IEnumerator PreLoad()
        {
            AddProcess(() =>
            {
                var a = PrefabSingleton<DebugConfig>.Instance;
            });

            AddProcess(() =>
            {
                var a = PrefabSingleton<GlobalConfig>.Instance;
            });

            AddProcess(() =>
            {
                var a = GlobalSingletonScript<SdConfig>.Instance;
                a.Init();
            });

            AddProcess(() =>
            {
                var a = GlobalSingletonScript<BFController>.Instance;
                var b = UnityHandler.Instance;
            });

            PageMain.canBack = false;

            AddProcess(Singleton<Player.TrainPlayerContextAssemble>.Instance.AssemblePlayer);
            AddProcess(StartPlayerFight());

            AddProcess(() =>
            {
                if (Singleton<SceneInit>.Instance == null)
                {
                    Debug.Log("SceneInit null");
                }
                if (SingletonComponent<MainPageContext>.Instance == null)
                {
                    Debug.Log("MainPageContext.Instance null");
                }
                if (SingletonComponent<MainPageContext>.Instance.leitai == null)
                {
                    Debug.Log("MainPageContext.Instance.leitai null");
                }

                Singleton<SceneInit>.Instance.InitCharacterShadow(SingletonComponent<MainPageContext>.Instance.leitai);
            });

            AddProcess(() =>
            {
                Release.debugFPS = DoodlePlatform.debugFPS();
                Release.debugPlayerState = DoodlePlatform.debugPlayerState();
                Release.debugWinLose = DoodlePlatform.debugWinLose();
            });

            AddProcess(PreLoadUI());
            AddProcess(FirstStartCamMove());

            return base.PreLoad();
        }

        static bool firstStart = true;
        IEnumerator FirstStartCamMove()
        {
            if (firstStart)
            {
                SingletonComponent<MainPageContext>.Instance.PrepareEnterGameCamMove();
                yield return null;
                yield return null;
                SingletonComponent<MainPageContext>.Instance.Go();
                yield return new WaitForSeconds(0.3f);
            }
        }

        IEnumerator StartPlayerFight()
        {
            yield return new WaitForSeconds(0.1f);

            SingletonScript<GameContext>.Instance.context1.playerController.StartStateMachine();
            SingletonScript<GameContext>.Instance.context2.playerController.StartStateMachine();

            SingletonScript<GameContext>.Instance.context1.playerController.Play();
            SingletonScript<GameContext>.Instance.context2.playerController.Play();

            SingletonScript<GameContext>.Instance.AIEnemy.Ready();
            SingletonScript<GameContext>.Instance.AIPlayer.Ready();

            SingletonScript<GameLoop>.Instance.isGameStart = true;
        }

        IEnumerator PreLoadUI()
        {
            yield return null;
            float duration = 0.05f;
            GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageSkill>();
            yield return new WaitForSeconds(duration);

            GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageLadder>(
                PageLadder.PageLadderShowMode.FromCareer);
            yield return new WaitForSeconds(duration);

            GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageCareer>(false);
            yield return new WaitForSeconds(duration);

            GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageProfile>(true);

            DoodlePlatform.HideAllAds();
            yield return new WaitForSeconds(duration);
        }

        private IEnumerator Wait(float value)
        {
            yield return new WaitForSeconds(value);
        }

        public override void OnFinished()
        {
            base.OnFinished();

            GlobalSingletonScript<GlobalData>.Instance.isFirstLoadingFinished = true;
            GlobalSingletonScript<GlobalData>.Instance.isFirstGoMain = false;
            DoodlePlatform.PullServerTime();

            GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.CloseAll();
            GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageEffect>();
           
            GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.SetDefaultPage(
                GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.GetPage<PageMain>());

			brinenor.ui.PageTopBar.canPress = true;

            switch (Database.BFTemp.BackFromGame)
            {
                case Database.BFTemp.BackFromGameMode.QuickPlay:
                    if (Database.BFTutorial.IsFinished)
                    {
                        PageMain.BtnQuickPlay();
                    }
                    else
                    {
                        GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageMain>();
                    }
                    break;
                case Database.BFTemp.BackFromGameMode.MainPage:
                    if (firstStart)
                    {
                        GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<brinenor.ui.PageLoading>();
                        PageMain.ResetStage();
                        GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageSkip>();
                        GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.GetPage<PageSkip>().NextStep = () =>
                        {
                            SingletonComponent<EnterSceneAnimatorFunc>.Instance.OnCamAnimatorFinished();
                        };
                        firstStart = false;
                    }
                    else
                    {
                        GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageMain>();
                    }
                    break;
                case Database.BFTemp.BackFromGameMode.Career:
                    if (Database.BFCareer.GetChapterCurIdx(Database.BFTemp.ChapterChoose) == 0)
                    {
                        GlobalSingletonScript<GlobalData>.Instance.isShowCareerFeatureView = true;
                        GlobalSingletonScript<brinenor.ui.DalmeDorManager>.Instance.Show<PageCareer>(false);
                    }
                    else
                    {
                        PageCareer.BtnGoQuickPlay();
                    }
                    break;
            }
            Database.BFTemp.BackFromGame = Database.BFTemp.BackFromGameMode.MainPage;

            SingletonScript<GameContext>.Instance.AIEnemy.Ready();
            SingletonScript<GameContext>.Instance.AIPlayer.Ready();

            SoundManager.Instance.TurnBgMusic(true);
            SoundManager.Instance.SettingBgm(BFSetting.ToggleMusic);
            SoundManager.Instance.SettingSfx(BFSetting.ToggleSfx);

            DoodlePlatform.FlushNotify();
        }
    }
}
