using System;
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

        public static void Build(string scene)
        {
            switch (scene)
            {
                case First:
                    Add(new GameObject("GameLaunch"), "Game.GameLaunch");
                    break;
                case Main:
                    // the sparring fighters' start points, the menu's models and cameras, the skill page's stand points
                    View("Prefabs/Scenes/PlayerInitPosition");
                    MainCamera(View("Prefabs/Scenes/Main/MainPageContext"), "cam_main_page");
                    View("Prefabs/Scenes/Main/OutCameraManager");
                    View("Prefabs/Scenes/Main/PlaySkillHelper");
                    Add(new GameObject("PlayerDistance"), "Player.PlayerDistance");
                    break;
                case Playing:
                    // the arena's parent (SceneInit), the fighters' start points, the fight's cameras, the round girl
                    new GameObject("SceneEntities");
                    View("Prefabs/Scenes/PlayerInitPosition");
                    MainCamera(View("Prefabs/Scenes/Playing/ThirdPersonCamera"), "main_camera");
                    View("Prefabs/Scenes/Playing/PreFightCamera");
                    View("Prefabs/Scenes/Playing/ShowGirl");
                    Add(new GameObject("PlayerDistance"), "Player.PlayerDistance");
                    Add(new GameObject("FingerGestureInput"), "FingerGestureInput");
                    View("Prefabs/Scenes/Playing/LightPillarInfo");
                    break;
                case AnimationTest:
                case PlayingTest:
                    // the editor's test scenes: the fight of a quick play, the Playing scene and the test's object
                    GlobalSingletonScript<GlobalData>.Instance.StartCoroutine(QuickPlay());
                    Build(Playing);
                    Add(new GameObject(scene), scene == AnimationTest ? "Game.AnimationTest" : "PlayingTest");
                    break;
            }
        }

        /// The fight's GlobalData as the menu's quick play button sets it (PageMain.BtnQuickPlay), once the saved game is loaded.
        static IEnumerator QuickPlay()
        {
            BFController controller = GlobalSingletonScript<BFController>.Instance;
            yield return null;
            PageQuickPlay.SetQuickPlayRandomEnemy();
            GlobalSingletonScript<GlobalData>.Instance.enemyChooseBean.skill = "clinch_1,ragepunch_1";
        }

        /// Adds the game's component by name; a class not in the build yet is said and skipped.
        static Component Add(GameObject go, string type)
        {
            Type t = Type.GetType(type + ", Game");
            if (t == null)
            {
                Console.WriteLine("(" + type + " is not in the build yet)");
                return null;
            }
            return go.AddComponent(t);
        }

        /// The scene's camera that Camera.main answers (tagged MainCamera in the scene).
        static void MainCamera(GameObject go, string path)
        {
            if (go != null) go.transform.Find(path).gameObject.tag = "MainCamera";
        }

        /// Builds a scene object that has children from its view; one naming a class not in the build yet is said and skipped.
        static GameObject View(string path)
        {
            try
            {
                GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
                go.name = path.Substring(path.LastIndexOf('/') + 1);
                return go;
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("(" + path + ": " + e.Message + ")");
                return null;
            }
        }
    }
}
