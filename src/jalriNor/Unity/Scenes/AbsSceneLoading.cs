/*
 * Scene component that, on Start, loads the scene named in defaultLoading. It skips the load when
 * a subclass's LoadingHandled returns true or when the scene manager is already loading.
 */
using UnityEngine;
using jalriNor.Cs;

namespace jalriNor.Unity.Scenes
{
    public abstract class AbsSceneLoading : MonoBehaviour
    {
        public string defaultLoading;

        public virtual void Start()
        {
            if (!LoadingHandled())
            {
                ISceneManager sceneManager = Singleton<SceneManager>.Instance;
                if (!sceneManager.IsLoading())
                {
                    sceneManager.LoadLevelAsync(defaultLoading, null, null, null, null);
                }
            }
        }

        public virtual bool LoadingHandled()
        {
            return false;
        }
    }
}
