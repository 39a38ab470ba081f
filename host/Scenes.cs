using System.Collections;
using Game;
using jalriNor.Unity;
using UI.DALMEDOR;
using UnityEngine;

namespace Host
{
    /// What each scene of the game held and the code finds: the start builds it when the scene loads.
    public static class Scenes
    {
        public const string First = "Launch";
        const string Main = "Main";
        const string Playing = "Playing";
        const string AnimationTest = "AnimationTest";
        const string PlayingTest = "PlayingTest";

        /// <summary>
        /// A scene name not listed builds nothing.
        /// </summary>
        public static void Build(string scene)
        {
            switch (scene)
            {
                case First:
                    new GameObject("GameLaunch").AddComponent<GameLaunch>();
                    break;
                case Main:
                    // the sparring fighters' start points, the menu's models and cameras, the skill page's stand points
                    View("Prefabs/Scenes/PlayerInitPosition");
                    MainCamera(View("Prefabs/Scenes/Main/MainPageContext"), "cam_main_page");
                    View("Prefabs/Scenes/Main/OutCameraManager");
                    View("Prefabs/Scenes/Main/PlaySkillHelper");
                    new GameObject("PlayerDistance").AddComponent<Player.PlayerDistance>();
                    break;
                case Playing:
                    // the arena's parent (SceneInit), the fighters' start points, the fight's cameras, the round girl
                    new GameObject("SceneEntities");
                    View("Prefabs/Scenes/PlayerInitPosition");
                    MainCamera(View("Prefabs/Scenes/Playing/ThirdPersonCamera"), "main_camera");
                    View("Prefabs/Scenes/Playing/PreFightCamera");
                    View("Prefabs/Scenes/Playing/ShowGirl");
                    new GameObject("PlayerDistance").AddComponent<Player.PlayerDistance>();
                    new GameObject("FingerGestureInput").AddComponent<FingerGestureInput>();
                    View("Prefabs/Scenes/Playing/LightPillarInfo");
                    break;
                case AnimationTest:
                case PlayingTest:
                    // the editor's test scenes: the fight of a quick play, the Playing scene and the test's object
                    GlobalData.Instance.StartCoroutine(QuickPlay());
                    Build(Playing);
                    if (scene == AnimationTest) new GameObject(scene).AddComponent<Game.AnimationTest>();
                    else new GameObject(scene).AddComponent<global::PlayingTest>();
                    break;
            }
        }

        /// The fight's GlobalData as the menu's quick play button sets it (PageMain.BtnQuickPlay), once the saved game is loaded.
        static IEnumerator QuickPlay()
        {
            _ = BFController.Instance; // made now, it loads the saved game in its Start
            // BFController's Start has run by the next frame, so the saved game is loaded before
            // the enemy is chosen.
            yield return null;
            PageQuickPlay.SetQuickPlayRandomEnemy();
            // Set after the random enemy is picked, so the test always fights with these two
            // skills.
            GlobalData.Instance.enemyChooseBean.skill = "clinch_1,ragepunch_1";
        }

        /// The scene's camera that Camera.main answers (tagged MainCamera in the scene).
        static void MainCamera(GameObject go, string path)
        {
            // Throws when the path is not under the object.
            go.transform.Find(path).gameObject.tag = "MainCamera";
        }

        /// Builds a scene object that has children from its view.
        static GameObject View(string path)
        {
            // Fails when nothing is at path under Resources.
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
            // Named after the last path part, so "Prefabs/Scenes/Main/OutCameraManager" becomes
            // "OutCameraManager", without "(Clone)".
            go.name = path.Substring(path.LastIndexOf('/') + 1);
            return go;
        }
    }
}
