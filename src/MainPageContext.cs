/*
 * Holds the main-page scene references: the player and enemy UI models, training props, the arena
 * object and the cameras. It shows, hides and positions the two models, and prepares and triggers
 * the entry camera animation. MainLoadingHelper calls PrepareEnterGameCamMove, waits two frames,
 * then calls Go.
 */
using UnityEngine;

public class MainPageContext : SingletonComponent<MainPageContext>
{
	public UIModelManager uiPlayerModel;
	public UIModelManager uiEenemeyModel;
	public Transform ganling;
	public Transform tiaosheng;
	public Transform sandBag;
	public GameObject leitai;
	public Camera camMainPage;
	public Animator animatorEnterCam;
	public Camera camEnterGame;

	void Awake()
	{
		base.Awake();
		uiPlayerModel.LayerName = "Player";
		uiEenemeyModel.LayerName = "Enemy";
	}

    public void Hide()
    {
        GameObjectHelper.UIHide(uiPlayerModel.transform);
        GameObjectHelper.UIHide(uiEenemeyModel.transform);
    }

    public void SetQuickPlayCameraPosition(bool playerUpper)
    {
        if (playerUpper)
        {
            uiPlayerModel.UpperQuickPlayCamera();
            uiEenemeyModel.LowerQuickPlayCamera();
        }
        else
        {
            uiPlayerModel.LowerQuickPlayCamera();
            uiEenemeyModel.UpperQuickPlayCamera();            
        }
    }
	
	public void Show()
	{
		GameObjectHelper.UIShow(uiPlayerModel.transform);
		uiPlayerModel.DeactiveCameras();

		GameObjectHelper.UIShow(uiEenemeyModel.transform);
		uiEenemeyModel.DeactiveCameras();
    }

	public void PrepareEnterGameCamMove()
	{
		camMainPage.enabled = false;
        // The override controller is only used to list the clips of the entry animator and is
        // never assigned back. An end-of-clip event calling OnCamAnimatorFinished is added to the
        // roll clip. The Exists check keeps repeated calls from adding the event twice, since
        // AddEvent changes the clip itself.
        AnimatorOverrideController overrideController = new AnimatorOverrideController();
        overrideController.runtimeAnimatorController = animatorEnterCam.runtimeAnimatorController;
        AnimationClipPair[] clips = overrideController.clips;
        foreach (var pair in clips)
        {
            if (pair.originalClip.name == "roll"
                && !System.Array.Exists(pair.originalClip.events, e => e.functionName == "OnCamAnimatorFinished"))
            {
                AnimationEvent finishedEvent = new AnimationEvent();
                finishedEvent.time = pair.originalClip.length;
                finishedEvent.functionName = "OnCamAnimatorFinished";
                pair.originalClip.AddEvent(finishedEvent);
            }
        }

		animatorEnterCam.enabled = true;
		camEnterGame.enabled = true;
	}

	public void Go()
	{
		animatorEnterCam.SetTrigger("move");		
	}
}
