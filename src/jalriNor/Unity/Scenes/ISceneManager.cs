using System;

namespace jalriNor.Unity.Scenes
{
    /// Loads levels and keeps a parameter for each scene.
    public interface ISceneManager
    {
        ISceneParam GetSceneParam(string sceneName);

        void SetSceneParam(string sceneName, ISceneParam sceneParam);

        int GetCurrentSceneId();

        string GetCurrentSceneName();

        string GetTargetSceneName();

        bool IsLoading();

        void LoadLevelAsync(string targetLevelName, string loadingLevelName = null, Action onStart = null, Action<float> onProgress = null
            , Action onFinish = null);
    }

    /// What a scene is handed when it is entered.
    public interface ISceneParam
    {
    }
}
