using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity;

public class SceneInit : Singleton<SceneInit> {

	private static int idx = 0;
	public void Init()
	{
		Init(string.Format("scene_{0}",idx+1));
		idx = (idx+1)%3;
	}

	private void Init(string sceneName)
	{
		GameObject sceneEntities = GameObject.Find("SceneEntities");
		GameObject scene1 = GameObjectHelper.Initiate(string.Format("Prefabs/Scene/{0}",sceneName));

        scene1.GetComponentInChildren<LightFollowTarget>().target = SingletonComponent<ThirdPersonCamera>.Instance.mainCamera.transform.gameObject;

        GameObjectHelper.SetLayer(
            scene1.transform,
            LayerMask.NameToLayer("Scene"),
            true);
		
		scene1.transform.parent = sceneEntities.transform;
		scene1.transform.localEulerAngles = Vector3.zero;
		scene1.transform.localPosition = Vector3.zero;

		Transform columnContainer = scene1.transform.Find("zhuzi");
		if(columnContainer==null)
		{
			columnContainer = scene1.transform.Find("static/zhuzi");
		}
		Transform wirefenceContainer  = scene1.transform.Find("kuangjia");
		if(wirefenceContainer == null)
		{
			wirefenceContainer = scene1.transform.Find("static/kuangjia");
		}

		
		SingletonScript<WireFenceCulling>.Instance.columnContainer = columnContainer;
		SingletonScript<WireFenceCulling>.Instance.wirefenceContainer = wirefenceContainer;
		SingletonScript<WireFenceCulling>.Instance.Init();
		
		SingletonScript<Game.GameContext>.Instance.context1.movement.EnableGround();
		SingletonScript<Game.GameContext>.Instance.context2.movement.EnableGround();

        Transform leitai =  scene1.transform.Find("leitai");
        if (leitai == null)
        {
            leitai = scene1.transform.Find("static/leitai");
        }

        if (leitai == null)
        {
            Transform staticTrans = scene1.transform.Find("static");
            leitai = staticTrans.Find("leitai");
        }
        InitCharacterShadow(leitai.gameObject);
	}

	
	private static void InitLightmap(string sceneName)
	{
		if(sceneName == "scene_1")
		{
			return;
		}
		LightmapData lightmapData = new LightmapData();
		lightmapData.lightmapFar = 
			Resources.Load<Texture2D>(string.Format("Prefabs/Scene/{0}/LightmapFar-0",sceneName));
		LightmapData[] lightmapDatas = new LightmapData[]{lightmapData};
		LightmapSettings.lightmaps = lightmapDatas;
		if(sceneName!="scene_1")
		{
			LightmapSettings.lightProbes = null;
		}
	}

    public void InitCharacterShadow(GameObject target)
    {
        GameObjectHelper.SetLayer(
            target.transform, 
            LayerMask.NameToLayer("Floor"),
            true);
        if (SingletonScript<Game.GameContext>.Instance.context1.characterShadow != null)
        {
            SingletonScript<Game.GameContext>.Instance.context1.characterShadow.target = target;
            SingletonScript<Game.GameContext>.Instance.context2.characterShadow.target = target;
            SingletonScript<Game.GameContext>.Instance.context1.characterShadow.Init();
            SingletonScript<Game.GameContext>.Instance.context2.characterShadow.Init();
        }
    }
}
