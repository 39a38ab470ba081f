using brinenor.ui;
using jalriNor.Unity;
using UnityEngine;

namespace Tests
{
    /// A fresh saved game with the game's controller running and the page manager, as the main scene has them.
    public abstract class PageTest : SavedGameTest
    {
        protected readonly BFController controller;
        protected readonly DalmeDorManager manager;

        protected PageTest()
        {
            DoodlePlatform.Reset();
            BFController.isInit = false;
            controller = GlobalSingletonScript<BFController>.Instance;
            EngineLoop.Frame();
            manager = DalmeDorManager.Instance;
        }

        /// As NGUI's UICamera does for a tap on the object at the page's path.
        protected static void Tap(AbsPage page, string path)
        {
            page.panelTrans.Find(path).gameObject.SendMessage("OnClick");
        }
    }
}
