/*
 * Switches the light target and visibility between a training camera and a combat camera. It also
 * places the training camera and the UI player model at preset transforms for a chosen mini-game
 * or for the skill page.
 */
using UnityEngine;
using jalriNor.Unity;

namespace Game
{
    public class OutCameraManager : SingletonScript<OutCameraManager>
    {
        public Camera trainCamera;
        public Camera combatCamera;
        public Transform[] cameraPos;
        public Transform[] playerPos;
        public Transform skillModelPos;
        public Transform skillCameraPos;
        public ParticleSystem particleSandbag;
        // Use this for initialization

        void Start()
        {

        }

        /// <summary>
        /// gameID indexes both cameraPos and playerPos, so it must be valid for both arrays, and
        /// the preset transform must carry a Camera whose field of view is copied. Id 0 adds the
        /// ganling dummy and id 2 the tiaosheng dummy; other ids leave the model with none after
        /// ClearDummy.
        /// </summary>
        public void SetGame(int gameID)
        {
            ShowTrainCamera();
            GameObjectHelper.SetPos2Rot(trainCamera.transform, cameraPos[gameID]);
            trainCamera.fieldOfView = cameraPos[gameID].camera.fieldOfView;

            GameObjectHelper.SetPos2Rot(MainPageContext.Instance.uiPlayerModel.transform, playerPos[gameID]);
            MainPageContext.Instance.uiPlayerModel.ClearDummy();
            if (gameID == 0)
                MainPageContext.Instance.uiPlayerModel.Dummy(MainPageContext.Instance.ganling);
            else if (gameID == 2)
                MainPageContext.Instance.uiPlayerModel.Dummy(MainPageContext.Instance.tiaosheng);
        }

        public void ResetMainPage()
        {
            ShowCombatCamera();
            MainPageContext.Instance.uiPlayerModel.ClearDummy();
        }
        public void PageSkillView()
        {
            ShowTrainCamera();
            GameObjectHelper.SetPos2Rot(trainCamera.transform, skillCameraPos);
            trainCamera.fieldOfView = skillCameraPos.camera.fieldOfView;

            GameObjectHelper.SetPos2Rot(MainPageContext.Instance.uiPlayerModel.transform, skillModelPos);
        }
        /// <summary>
        /// The light follows whichever camera is shown, so the target is switched together with
        /// visibility.
        /// </summary>
        void ShowCombatCamera()
        {
            LightFollowTarget.Instance.target = combatCamera.gameObject;
            GameObjectHelper.UIShow(combatCamera.transform);
            GameObjectHelper.UIHide(trainCamera.transform);
        }
        void ShowTrainCamera()
        {
            LightFollowTarget.Instance.target = trainCamera.gameObject;
            GameObjectHelper.UIHide(combatCamera.transform);
            GameObjectHelper.UIShow(trainCamera.transform);
        }
    }
}
