/*
 * Runs the pause dialog for both a fight and the training minigame. Show pauses the game loop,
 * turns off the audio listener and lifts the panel's sorting order to 1000 so it draws above the
 * rest. Continue undoes all three and resumes the page manager. Quit depends on pauseType, which
 * is set from the first Show parameter: a fight leaves for the Main scene, while training cleans
 * up the minigame job and shows its balance.
 */
using brinenor.scene;
using brinenor.ui;
using UnityEngine;
using Util;
using jalriNor.Unity;
using Config;
using Database;
using Game;
using yX.Cs;
using jalriNor.Unity.GameObjects;

namespace UI.DALMEDOR
{
    public class DialogPause : AbsSettingPart
    {
        public enum PauseType
        {
            InGame,
            InTrain,
        }

        /// <summary>
        /// Keeps its last value when Show gets no parameter; it is InGame only from construction.
        /// </summary>
        public PauseType pauseType = PauseType.InGame;
        int originSortOrder;

        public DialogPause()
            : base(UILife.Local, "pausepanel")
        {
        }

        public override AbsPage LastPage
        {
            get
            {
                return null;
            }
        }

        protected override string flurryFrom
        {
            get
            {
                return "InGame";
            }
        }

        protected override void Initiate()
        {
            base.Initiate();
            InitButton("pause_button/pause_redlButton",BtnContinue);
            InitButton("pause_button/pause_normalButton", BtnQuit);
            // Saved once so that Continue can restore the order that Show overrides.
            originSortOrder = this.panel.sortingOrder;
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);

            this.panel.sortingOrder = 1000;
            GameLoop.Instance.Pause();
            SoundManager.Instance.DisableAudioListener();

            if (parms.Length > 0)
            {
                // The first parameter is unboxed as an int, so callers pass the pause type as an
                // int value.
                pauseType = (PauseType)(int)parms[0];
            }

            PageManager.Instance.GetPage<PageEffect>().smallGame.HideAll();
            DoodlePlatform.ShowFeatureviewRect(DoodlePlatform.LAND_BOTTOM);
        }

        protected override void BtnClosePage()
        {
            // Closing the dialog resumes the game the same way the continue button does.
            BtnContinue();
        }

        void BtnContinue()
        {
            GameLoop.Instance.Resume();
            PageManager.Instance.Resume();
            SoundManager.Instance.EnableAudioListener();
            this.panel.sortingOrder = originSortOrder;
        }

        void BtnQuit()
        {
            // The listener is re-enabled before either branch runs.
            SoundManager.Instance.EnableAudioListener();
            if (pauseType == PauseType.InGame)
            {
                SceneSwitcher.Instance.EnterScene("Main");
            }
            else if (pauseType == PauseType.InTrain)
            {
                PageManager.Instance.Resume();
                PageManager.Instance.GetPage<PageSmallGame>().CleanJob();
                PageManager.Instance.GetPage<PageSmallGame>().ShowBalance();
            }
        }

        protected override string ClosePath()
        {
            return "setting_tanchuang/setting_close";
        }

    }
}
