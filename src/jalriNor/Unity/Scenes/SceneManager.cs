/*
 * Loads Unity scenes asynchronously with coroutines on a shared handler, with optional start,
 * progress and finish callbacks, and stores scene parameters by scene name. LoadLevelAsync can
 * pass through an intermediate loading scene: it loads that scene with no callbacks, and its
 * finish starts the load of the target. isLoading is set while a load coroutine runs and cleared
 * when the coroutine ends. Exceptions thrown by the callbacks are logged and do not stop the load.
 */
using brinenor.unity.extension;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Devs;

namespace jalriNor.Unity.Scenes
{
    public class SceneManager : Singleton<SceneManager>, ISceneManager
    {
        private bool isLoading;

        private Dictionary<string, ISceneParam> sceneParams = new Dictionary<string, ISceneParam>();
        private string targetSceneName = null;

        /// <summary>
        /// Returns true when the current scene's name is main, compared without regard to case.
        /// </summary>
        public bool IsPlayingScene()
        {
            return GetCurrentSceneName().ToLower().Equals("main");
        }

        #region ISceneManager Members

        public ISceneParam GetSceneParam(string sceneName)
        {
            ISceneParam sceneParam = null;
            // A name with no stored entry returns null instead of throwing.
            sceneParams.TryGetValue(sceneName, out sceneParam);
            return sceneParam;
        }

        public void SetSceneParam(string sceneName, ISceneParam sceneParam)
        {
            sceneParams[sceneName] = sceneParam;
        }

        public int GetCurrentSceneId()
        {
            return Application.loadedLevel;
        }

        public string GetCurrentSceneName()
        {
            return Application.loadedLevelName;
        }

        public string GetTargetSceneName()
        {
            return targetSceneName;
        }

        public bool IsLoading()
        {
            return isLoading;
        }

        public void LoadLevelAsync(string targetLevelName, string loadingLevelName = null, Action onStart = null, Action<float> onProgress = null
            , Action onFinish = null)
        {
            targetSceneName = targetLevelName;
            // A null or empty loading scene name loads the target directly.
            if (string.IsNullOrEmpty(loadingLevelName))
            {
                Handler.Instance.StartCoroutine(LoadLevelAsyncC(targetLevelName, onStart, onProgress, onFinish));
            }
            else
            {
                // The target load starts inside the first load's finish callback, after isLoading
                // has been cleared. StartCoroutine runs the new coroutine up to its first yield at
                // once, so isLoading is set again straight away.
                Handler.Instance.StartCoroutine(LoadLevelAsyncC(loadingLevelName, null, null, () =>
                {
                    Handler.Instance.StartCoroutine(LoadLevelAsyncC(targetLevelName, onStart, onProgress, onFinish));
                }));
            }
        }

        #endregion ISceneManager Members

        private IEnumerator LoadLevelAsyncC(string targetLevelName, Action onStart = null, Action<float> onProgress = null
            , Action onFinish = null)
        {
            isLoading = true;
            try
            {
                if (onStart != null)
                {
                    onStart();
                }
            }
            catch (Exception e)
            {
                Logger.E(e);
            }
            // Waits one frame after onStart before the load starts.
            yield return null;

            AsyncOperation operation = Application.LoadLevelAsync(targetLevelName);
            // Also keeps waiting while Unity reports that a level is still loading, so onFinish
            // runs only after the load has fully settled.
            while (!operation.isDone || Application.isLoadingLevel)
            {
                try
                {
                    if (onProgress != null)
                    {
                        onProgress(operation.progress);
                    }
                }
                catch (Exception e)
                {
                    Logger.E(e);
                }
                yield return null;
            }
            // isLoading is cleared before onFinish runs, so the callback can start another load,
            // as the two-stage path above does.
            isLoading = false;
            try
            {
                if (onFinish != null)
                {
                    onFinish();
                }
            }
            catch (Exception e)
            {
                Logger.E(e);
            }
        }
    }
}
