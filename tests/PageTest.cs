using brinenor.ui;
using jalriNor.Unity;
using UnityEngine;

namespace Tests
{
    /// A fresh saved game with the game's controller running and the page manager, as the main scene has them.
    public abstract class PageTest : SavedGameTest
    {
        protected readonly BFController controller;
        protected readonly PageManager manager;

        protected PageTest()
        {
            // The platform is reset before the controller is made.
            DoodlePlatform.Reset();
            // Cleared so that Instance makes a new controller for this test.
            BFController.isInit = false;
            controller = BFController.Instance;
            // The manager is read only after a frame has run with the controller.
            EngineLoop.Frame();
            manager = PageManager.Instance;
        }

        /// Enters the menu scene as the game does and runs until the menu shows (after a first start's intro).
        protected void EnterMenu()
        {
            EngineLoop.SceneBuilder = Host.Scenes.Build;
            brinenor.scene.SceneSwitcher.Instance.EnterScene(brinenor.scene.SceneName.Main);
            Xunit.Assert.True(RunUntil(() => manager.GetPage<UI.DALMEDOR.PageMain>().IsShow, 60));
        }

        /// As NGUI's UICamera does for a tap on the object at the page's path.
        protected static void Tap(AbsPage page, string path)
        {
            // Unity's Find returns null for a wrong path, and the test then fails there.
            page.panelTrans.Find(path).gameObject.SendMessage("OnClick");
        }
    }
}
