/*
 * Switches between the main scene and the playing scene while a loading page shows progress.
 * EnterScene may first fade the dialog background and then calls Go, which picks the loading
 * helper for the target scene and starts EnterC. EnterC loads the transit scene, unloads unused
 * assets, loads the target scene and runs the helper's PreLoad. OnFinished then runs the helper's
 * finish callback and closes the loading page. While isLoading is set, Update pushes the shared
 * progress field to the loading page every frame.
 */
using DG.Tweening;
using Game;
using player.Util;
using brinenor.ui;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

namespace brinenor.scene
{
    /**场景名字**/

    internal class CfgSceneSwicher
    {
        /// <summary>
        /// Intermediate scene that is loaded before the target scene.
        /// </summary>
        public const string Transit = "Transit";
        /// <summary>
        /// Scene loading fills progress from 0 to 0.1, and the helper's preload fills it from 0.1
        /// to 1.
        /// </summary>
        public const float LoadLevelFactor = 0.1f;
        public const float PreLoadFactor = 0.9f;
    }

    public class SceneName
    {
        public const string Main = "Main";
        public const string Play = "Playing";
    }

    public class SceneSwitcher : GlobalSingletonScript<SceneSwitcher>
    {
        public string currentScene = SceneName.Main;
        private bool isLoading;
        /**page loading**/
        private PageLoading pageLoading;

        private float progress;

        public bool IsPlayingScene
        {
            get
            {
                return this.currentScene == SceneName.Play;
            }
        }

        /// <summary>
        /// Clears the pages, shows the loading page and sets isLoading, so from now on Update feeds
        /// progress to the page.
        /// </summary>
        private void DirtyClear()
        {
            PageManager.Instance.ClearOnLoading();
            this.pageLoading = PageManager.Instance.Show<PageLoading>();
            this.isLoading = true;
            this.progress = 0f;
        }

        private void Test<T>(BaseLoadingHelper<T> t) where T : SingletonScript<T>
        {
        }

        private void Update()
        {
            if (!this.isLoading)
            {
                return;
            }
            // Looks the page up again if the held reference is null.
            if (pageLoading == null)
            {
                pageLoading = PageManager.Instance.GetPage<PageLoading>();
            }
            this.pageLoading.UpdateProgress(this.progress);
        }

        public void EnterScene(string sceneName)
        {
            UI.DALMEDOR.DialogBackground.Instance.Close();
            // When isFirstGoMain is set, the switch starts at once. Otherwise Go waits until the
            // background fade-in completes.
            if (!GlobalData.Instance.isFirstGoMain)
            {
                UI.DALMEDOR.DialogBackground.Instance.FadeIn(()=>
                     {
                         Go(sceneName);
                     }
                    );
            }
            else
            {
                Go(sceneName);
            }
        }

        void Go(string sceneName)
        {
            this.isLoading = false;
            Time.timeScale = 1;
            currentScene = sceneName;
            UI.DALMEDOR.DialogBackground.Instance.Close();
            // A name other than Main or Play still sets currentScene but starts no loading.
            switch (sceneName)
            {
                case SceneName.Main:
                    StartCoroutine(EnterC<MainLoadingHelper>(sceneName, MainLoadingHelper.Instance));
                    break;

                case SceneName.Play:
                    jalriNor.Cs.Singleton<FlurryLogger>.Instance.LoadPlayScene();
                    StartCoroutine(EnterC<PlayingLoadingHelper>(sceneName, PlayingLoadingHelper.Instance));

                    break;
            }
        }

        private IEnumerator EnterC<T>(string sceneName, BaseLoadingHelper<T> loadingHelper) where T : SingletonScript<T>
        {
            DirtyClear();

            // Inside the 0.1 share for scene loading, the transit load takes 20%, the asset unload
            // 20% and the target load 60%. Example: a target load at 0.5 gives 0.1 * (0.2 + 0.2 +
            // 0.3) = 0.07.
            float transitShare = 0.2f;
            float unloadShare = 0.2f;
            float loadShare = 1f - transitShare - unloadShare;
            //切换到transit场景过度

            AsyncOperation loadingOperation = Application.LoadLevelAsync(CfgSceneSwicher.Transit);
            while (!loadingOperation.isDone)
            {
                this.progress = CfgSceneSwicher.LoadLevelFactor * loadingOperation.progress * transitShare;
                yield return null;
            }

            //卸载下级场景

            AsyncOperation unloadUnusedAssets = Resources.UnloadUnusedAssets();
            while (!unloadUnusedAssets.isDone)
            {
                this.progress = CfgSceneSwicher.LoadLevelFactor * (transitShare + unloadUnusedAssets.progress * unloadShare);
                yield return null;
            }

            AsyncOperation loadLevelAsync = Application.LoadLevelAsync(sceneName);

            while (!loadLevelAsync.isDone)
            {
                this.progress = CfgSceneSwicher.LoadLevelFactor * (transitShare + unloadShare + loadLevelAsync.progress * loadShare);
                yield return null;
            }

            // Steps through the helper's preload inside this coroutine, so its yields pass
            // straight through.
            IEnumerator preLoad = PreLoad<T>(loadingHelper);
            if (!preLoad.IsNull())
            {
                while (preLoad.MoveNext())
                {
                    yield return preLoad.Current;
                }
            }
            OnFinished(loadingHelper.OnFinished, sceneName);
        }

        private IEnumerator PreLoad<T>(BaseLoadingHelper<T> loadingHelper) where T : SingletonScript<T>
        {
            IEnumerator customPreLoad = loadingHelper.PreLoad();
            while (customPreLoad.MoveNext())
            {
                // Example: a helper progress of 0.5 gives 0.1 + 0.9 * 0.5 = 0.55.
                this.progress = CfgSceneSwicher.LoadLevelFactor + CfgSceneSwicher.PreLoadFactor * loadingHelper.Progress;
                yield return customPreLoad.Current;
            }
            // Waits about half a second in total, as five 0.1 s waits in scaled time, before
            // finishing.
            for (int i = 0; i < 5; i++)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        /// <summary>
        /// Clears isLoading first so that Update stops pushing progress. It then runs the helper's
        /// finish callback, closes the loading page and records the scene name.
        /// </summary>
        private void OnFinished(Action onFinished, string sceneName)
        {
            this.isLoading = false;
            if (!onFinished.IsNull())
            {
                onFinished();
            }
            PageManager.Instance.GetPage<PageLoading>().Close();
            currentScene = sceneName;
        }
    }
}
