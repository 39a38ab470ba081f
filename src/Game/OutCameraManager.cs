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

        public void SetGame(int gameID)
        {
            ShowTrainCamera();
            GameObjectHelper.SetPos2Rot(trainCamera.transform, cameraPos[gameID]);
            trainCamera.fieldOfView = cameraPos[gameID].camera.fieldOfView;

            GameObjectHelper.SetPos2Rot(SingletonComponent<MainPageContext>.Instance.uiPlayerModel.transform, playerPos[gameID]);
            SingletonComponent<MainPageContext>.Instance.uiPlayerModel.ClearDummy();
            if (gameID == 0)
                SingletonComponent<MainPageContext>.Instance.uiPlayerModel.Dummy(SingletonComponent<MainPageContext>.Instance.ganling);
            else if (gameID == 2)
                SingletonComponent<MainPageContext>.Instance.uiPlayerModel.Dummy(SingletonComponent<MainPageContext>.Instance.tiaosheng);
        }

        public void ResetMainPage()
        {
            ShowCombatCamera();
            SingletonComponent<MainPageContext>.Instance.uiPlayerModel.ClearDummy();
        }
        public void PageSkillView()
        {
            ShowTrainCamera();
            GameObjectHelper.SetPos2Rot(trainCamera.transform, skillCameraPos);
            trainCamera.fieldOfView = skillCameraPos.camera.fieldOfView;

            GameObjectHelper.SetPos2Rot(SingletonComponent<MainPageContext>.Instance.uiPlayerModel.transform, skillModelPos);
        }
        void ShowCombatCamera()
        {
            SingletonScript<LightFollowTarget>.Instance.target = combatCamera.gameObject;
            GameObjectHelper.UIShow(combatCamera.transform);
            GameObjectHelper.UIHide(trainCamera.transform);
        }
        void ShowTrainCamera()
        {
            SingletonScript<LightFollowTarget>.Instance.target = trainCamera.gameObject;
            GameObjectHelper.UIHide(combatCamera.transform);
            GameObjectHelper.UIShow(trainCamera.transform);
        }
    }
}
