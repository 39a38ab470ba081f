/*
 * Checks the page manager's stacking rules with four minimal page types that set only a life, a
 * top-bar flag and a prefab name. A full-screen page hides the page and any dialog under it. A
 * dialog hides the dialog under it but leaves the full-screen page visible. Last walks back along
 * each page's LastPage link. Each test starts from the fresh controller and manager that PageTest
 * sets up. The last test enters the menu scene and builds, by reflection, each concrete page type
 * of the game's assembly that has a parameterless constructor, except two.
 */
using brinenor.ui;
using jalriNor.Unity;
using UI.DALMEDOR;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A full-screen page with the second base argument false, which the top-bar test shows keeps
    /// the top bar hidden.
    /// </summary>
    public class FullPageA : AbsFullScreenPage
    {
        /// <summary>
        /// Both full-screen types share the "test_full" prefab name, which the first test finds
        /// under NormalRoot.
        /// </summary>
        public FullPageA() : base(UILife.Local, false, "test_full") { }
        protected override void Initiate() { }
    }

    public class FullPageWithTopBar : AbsFullScreenPage
    {
        public FullPageWithTopBar() : base(UILife.Local, true, "test_full") { }
        protected override void Initiate() { }
    }

    /// <summary>
    /// The two dialogs share a prefab and a close path, so only their types tell them apart.
    /// ClosePath names the child that DialogCloseButtonGoesBack taps.
    /// </summary>
    public class DialogA : AbsDialogPage
    {
        public DialogA() : base(UILife.Local, "test_dialog") { }
        protected override string ClosePath() { return "frame/close"; }
        protected override void Initiate() { }
    }

    public class DialogB : AbsDialogPage
    {
        public DialogB() : base(UILife.Local, "test_dialog") { }
        protected override string ClosePath() { return "frame/close"; }
        protected override void Initiate() { }
    }

    public class PageSystemTests : PageTest
    {
        [Fact]
        public void FullScreenPageClosesTheDialogsAndThePageUnderIt()
        {
            FullPageA home = manager.Show<FullPageA>();
            DialogA dialog = manager.Show<DialogA>();
            Assert.True(home.IsShow && dialog.IsShow);
            Assert.True(DialogBackground.Instance.IsShow);

            // The new full-screen page hides both the dialog and the earlier page. It records the
            // earlier full-screen page, not the dialog, as its LastPage.
            FullPageWithTopBar next = manager.Show<FullPageWithTopBar>();
            Assert.False(dialog.IsShow);
            Assert.False(home.IsShow);
            Assert.Same(home, next.LastPage);
            Assert.Same(next, manager.CurrentPage);
            // With no dialog left on screen, the shared dialog background is hidden as well.
            Assert.False(DialogBackground.Instance.IsShow);
            // Under "UI Root", as TTUIRoot makes it: normal pages and popups each under their root.
            Assert.Same(TTUIRoot.Instance.normalRoot, next.panelTrans.parent);
            Assert.Same(TTUIRoot.Instance.popupRoot, dialog.panelTrans.parent);
            // The path shows that NormalRoot sits under the UI root's camera and that the panel
            // keeps its prefab name.
            Assert.NotNull(GameObject.Find("UI Root/Camera/NormalRoot/test_full"));
        }

        [Fact]
        public void DialogClosesTheDialogUnderItAndLastGoesBack()
        {
            FullPageA home = manager.Show<FullPageA>();
            DialogA a = manager.Show<DialogA>();
            DialogB b = manager.Show<DialogB>();
            // The second dialog hides the first, while the full-screen page stays visible under
            // it.
            Assert.False(a.IsShow);
            Assert.True(b.IsShow && home.IsShow);
            Assert.Same(a, b.LastPage);

            manager.Last();
            Assert.Same(a, manager.CurrentPage);
            Assert.True(a.IsShow);
            Assert.False(b.IsShow);
            manager.Last();
            Assert.Same(home, manager.CurrentPage);
            Assert.True(home.IsShow);
            // Home is at the bottom of the chain, so a further Last leaves it current and shown
            // rather than emptying the screen.
            manager.Last();
            Assert.Same(home, manager.CurrentPage);
            Assert.True(home.IsShow);
        }

        [Fact]
        public void DialogCloseButtonGoesBack()
        {
            FullPageA home = manager.Show<FullPageA>();
            DialogA dialog = manager.Show<DialogA>();
            GameObject close = dialog.panelTrans.Find("frame/close").gameObject;

            // SendMessage calls OnClick as NGUI does for a tap on the close child. The dialog
            // closes, the background goes with it, and the page under it becomes current again.
            close.SendMessage("OnClick");
            Assert.False(dialog.IsShow);
            Assert.False(DialogBackground.Instance.IsShow);
            Assert.Same(home, manager.CurrentPage);
            Assert.True(home.IsShow);
        }

        [Fact]
        public void TopBarFollowsHasTopbar()
        {
            manager.Show<FullPageA>();
            PageTopBar bar = manager.GetPage<PageTopBar>();
            // The bar starts hidden while only a page with the flag false is shown.
            Assert.False(bar.IsShow);
            manager.Show<FullPageWithTopBar>();
            Assert.True(bar.IsShow);
            // A dialog over a page with the flag leaves the bar shown, and so does going back from
            // that dialog.
            manager.Show<DialogA>();
            Assert.True(bar.IsShow);
            manager.Last();
            Assert.True(bar.IsShow);
            // Back to a page without it: the bar goes.
            manager.Last();
            Assert.False(bar.IsShow);
            manager.Show<FullPageWithTopBar>();
            // Showing a page with the flag false hides the bar too, not only going back to one.
            manager.Show<FullPageA>();
            Assert.False(bar.IsShow);
        }

        [Fact]
        public void LastPageNeverMakesALoop()
        {
            FullPageA a = manager.Show<FullPageA>();
            FullPageWithTopBar b = manager.Show<FullPageWithTopBar>();
            manager.Show<FullPageA>();
            // Showing a again would make a -> b -> a: its last page stays as it was.
            Assert.Null(a.LastPage);
            Assert.Same(a, b.LastPage);
            // The page is still made current; only its link back is left null.
            Assert.Same(a, manager.CurrentPage);
        }

        [Fact]
        public void EveryPageOfTheMenuSceneIsBuiltFromItsView()
        {
            // The menu scene is entered with the host's scene builder, and the test waits for the
            // first loading so the scene's own objects exist before any page is built.
            EngineLoop.SceneBuilder = Host.Scenes.Build;
            brinenor.scene.SceneSwitcher.Instance.EnterScene(brinenor.scene.SceneName.Main);
            Assert.True(RunUntil(() => Game.GlobalData.Instance.isFirstLoadingFinished, 60));
            // GetPage is generic, so it is fetched once and closed over each type in turn. A null
            // panelTrans fails with the type's name as the message.
            System.Reflection.MethodInfo getPage = typeof(PageManager).GetMethod("GetPage");
            int built = 0;
            foreach (System.Type type in typeof(PageMain).Assembly.GetTypes())
            {
                // The fight's page and its debug dialog stand on the fighters of the Playing scene.
                if (type.IsAbstract || !typeof(AbsPage).IsAssignableFrom(type) || type.GetConstructor(System.Type.EmptyTypes) == null
                    || type == typeof(PageGamePlay) || type == typeof(DialogAnimationTest))
                    continue;
                AbsPage page = (AbsPage)getPage.MakeGenericMethod(type).Invoke(manager, null);
                Assert.True(page.panelTrans != null, type.Name);
                built++;
            }
            // The count fails the test if the filter passes over most types. No errors may have
            // gathered in EngineLoop.Errors.
            Assert.True(built > 30);
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
