/*
 * Drives the main-menu loading sequence. PreLoad queues, through AddProcess, the configuration
 * singletons, player assembly, fighter start-up, arena shadow setup, debug flags, page warm-up and
 * the first-start camera move, then defers to the base PreLoad. Iterator steps such as
 * StartPlayerFight are only created here; their bodies run when the loader enumerates them.
 * OnFinished then resets the page stack, picks the first page from Database.BFTemp.BackFromGame
 * and afterwards resets that value to MainPage. The static firstStart flag is shared by
 * FirstStartCamMove and OnFinished.
 */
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
                // Reading Instance only forces the singleton to be created; the value is
                // discarded.
                _ = DebugConfig.Instance;
            });

            AddProcess(() =>
            {
                _ = GlobalConfig.Instance;
            });

            AddProcess(() =>
            {
                SdConfig.Instance.Init();
            });

            AddProcess(() =>
            {
                _ = BFController.Instance;
                _ = UnityHandler.Instance;
            });

            PageMain.canBack = false;

            // The method group binds to the singleton instance now, when PreLoad runs, not when
            // the step executes.
            AddProcess(Singleton<Player.TrainPlayerContextAssemble>.Instance.AssemblePlayer);
            AddProcess(StartPlayerFight());

            AddProcess(() =>
            {
                // Logs which of the three references is missing, to help trace a failure of the
                // shadow setup below.
                if (Singleton<SceneInit>.Instance == null)
                {
                    Debug.Log("SceneInit null");
                }
                if (MainPageContext.Instance == null)
                {
                    Debug.Log("MainPageContext.Instance null");
                }
                if (MainPageContext.Instance.leitai == null)
                {
                    Debug.Log("MainPageContext.Instance.leitai null");
                }

                Singleton<SceneInit>.Instance.InitCharacterShadow(MainPageContext.Instance.leitai);
            });

            AddProcess(() =>
            {
                // Debug switches are copied from the platform layer into the static Release flags.
                Release.debugFPS = DoodlePlatform.debugFPS();
                Release.debugPlayerState = DoodlePlatform.debugPlayerState();
                Release.debugWinLose = DoodlePlatform.debugWinLose();
            });

            AddProcess(PreLoadUI());
            AddProcess(FirstStartCamMove());

            return base.PreLoad();
        }

        /// <summary>
        /// Static, so it survives across loads; it stays true until OnFinished takes the MainPage
        /// branch once.
        /// </summary>
        static bool firstStart = true;
        IEnumerator FirstStartCamMove()
        {
            // The two null yields wait two frames between enabling the entry camera animator and
            // firing its move trigger; a further 0.3 s passes before the step ends.
            if (firstStart)
            {
                MainPageContext.Instance.PrepareEnterGameCamMove();
                yield return null;
                yield return null;
                MainPageContext.Instance.Go();
                yield return new WaitForSeconds(0.3f);
            }
        }

        IEnumerator StartPlayerFight()
        {
            yield return new WaitForSeconds(0.1f);

            // Both state machines are started before either controller's Play, and isGameStart is
            // raised last, after both AI sides report ready.
            GameContext.Instance.context1.playerController.StartStateMachine();
            GameContext.Instance.context2.playerController.StartStateMachine();

            GameContext.Instance.context1.playerController.Play();
            GameContext.Instance.context2.playerController.Play();

            GameContext.Instance.AIEnemy.Ready();
            GameContext.Instance.AIPlayer.Ready();

            GameLoop.Instance.isGameStart = true;
        }

        IEnumerator PreLoadUI()
        {
            // Each page is shown in turn, 0.05 s apart; OnFinished later closes all of them with
            // CloseAll and shows only what the return mode asks for.
            yield return null;
            float duration = 0.05f;
            brinenor.ui.PageManager.Instance.Show<PageSkill>();
            yield return new WaitForSeconds(duration);

            brinenor.ui.PageManager.Instance.Show<PageLadder>(
                PageLadder.PageLadderShowMode.FromCareer);
            yield return new WaitForSeconds(duration);

            brinenor.ui.PageManager.Instance.Show<PageCareer>(false);
            yield return new WaitForSeconds(duration);

            brinenor.ui.PageManager.Instance.Show<PageProfile>(true);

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

            GlobalData.Instance.isFirstLoadingFinished = true;
            GlobalData.Instance.isFirstGoMain = false;
            DoodlePlatform.PullServerTime();

            brinenor.ui.PageManager.Instance.CloseAll();
            brinenor.ui.PageManager.Instance.Show<PageEffect>();
           
            brinenor.ui.PageManager.Instance.SetDefaultPage(
                brinenor.ui.PageManager.Instance.GetPage<PageMain>());

			brinenor.ui.PageTopBar.canPress = true;

            // Chooses the first visible page from how the player left the last match. Quick play
            // reopens quick play only once the tutorial is finished. A main-page return plays the
            // loading and skip intro on the first start only. A career return shows the career
            // page when the chosen chapter's current index is 0, otherwise it starts quick play
            // from the career page.
            switch (Database.BFTemp.BackFromGame)
            {
                case Database.BFTemp.BackFromGameMode.QuickPlay:
                    if (Database.BFTutorial.IsFinished)
                    {
                        PageMain.BtnQuickPlay();
                    }
                    else
                    {
                        brinenor.ui.PageManager.Instance.Show<PageMain>();
                    }
                    break;
                case Database.BFTemp.BackFromGameMode.MainPage:
                    if (firstStart)
                    {
                        brinenor.ui.PageManager.Instance.Show<brinenor.ui.PageLoading>();
                        PageMain.ResetStage();
                        brinenor.ui.PageManager.Instance.Show<PageSkip>();
                        brinenor.ui.PageManager.Instance.GetPage<PageSkip>().NextStep = () =>
                        {
                            EnterSceneAnimatorFunc.Instance.OnCamAnimatorFinished();
                        };
                        firstStart = false;
                    }
                    else
                    {
                        brinenor.ui.PageManager.Instance.Show<PageMain>();
                    }
                    break;
                case Database.BFTemp.BackFromGameMode.Career:
                    if (Database.BFCareer.GetChapterCurIdx(Database.BFTemp.ChapterChoose) == 0)
                    {
                        GlobalData.Instance.isShowCareerFeatureView = true;
                        brinenor.ui.PageManager.Instance.Show<PageCareer>(false);
                    }
                    else
                    {
                        PageCareer.BtnGoQuickPlay();
                    }
                    break;
            }
            // Reset so that a later load with no new mode set falls into the MainPage branch.
            Database.BFTemp.BackFromGame = Database.BFTemp.BackFromGameMode.MainPage;

            // Both AI sides are readied again after the page switch, as in StartPlayerFight.
            GameContext.Instance.AIEnemy.Ready();
            GameContext.Instance.AIPlayer.Ready();

            SoundManager.Instance.TurnBgMusic(true);
            SoundManager.Instance.SettingBgm(BFSetting.ToggleMusic);
            SoundManager.Instance.SettingSfx(BFSetting.ToggleSfx);

            DoodlePlatform.FlushNotify();
        }
    }
}
