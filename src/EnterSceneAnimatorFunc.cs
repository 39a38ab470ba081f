using UnityEngine;
using jalriNor.Unity;
using brinenor.ui;
using UI.DALMEDOR;

/// <summary>
/// the first start's camera roll into the gym: when it ends (its animation event, or the skip page's tap) the menu's camera
/// takes over and the main page opens.
/// </summary>
public class EnterSceneAnimatorFunc : SingletonComponent<EnterSceneAnimatorFunc>
{
    public void OnCamAnimatorFinished()
    {
        // The entry animator and camera are turned off before the main page's camera turns on, so
        // one camera is left rendering.
        MainPageContext context = MainPageContext.Instance;
        context.animatorEnterCam.enabled = false;
        context.camEnterGame.enabled = false;
        context.camMainPage.enabled = true;
        PageManager pageManager = PageManager.Instance;
        pageManager.GetPage<PageSkip>().NextStep = null;
        pageManager.GetPage<PageSkip>().Close();
        pageManager.GetPage<brinenor.ui.PageLoading>().Close();
        pageManager.Show<PageMain>();
    }
}
