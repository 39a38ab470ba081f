/*
 * Instantiates a scene prefab under the SceneEntities object, cycling scene_1, scene_2 and scene_3
 * across calls. It then hooks the scene into the camera-following light, wire fence culling, both
 * players' ground movement and character shadows. Child lookups try the scene root first and then
 * its static child.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity;

public class SceneInit : Singleton<SceneInit> {

	/// <summary>
	/// Static, so the rotation carries over to new instances: idx 0 loads scene_1 and becomes 1,
	/// and idx 2 loads scene_3 and wraps to 0.
	/// </summary>
	private static int idx = 0;
	public void Init()
	{
		Init(string.Format("scene_{0}",idx+1));
		idx = (idx+1)%3;
	}

	private void Init(string sceneName)
	{
		GameObject sceneEntities = GameObject.Find("SceneEntities");
		GameObject scene = GameObjectHelper.Initiate(string.Format("Prefabs/Scene/{0}",sceneName));

        scene.GetComponentInChildren<LightFollowTarget>().target = ThirdPersonCamera.Instance.mainCamera.transform.gameObject;

        GameObjectHelper.SetLayer(
            scene.transform,
            LayerMask.NameToLayer("Scene"),
            true);
		
		// Parenting first and then zeroing local rotation and position puts the scene exactly at
		// the SceneEntities origin.
		scene.transform.parent = sceneEntities.transform;
		scene.transform.localEulerAngles = Vector3.zero;
		scene.transform.localPosition = Vector3.zero;

		Transform columnContainer = scene.transform.Find("zhuzi");
		if(columnContainer==null)
		{
			columnContainer = scene.transform.Find("static/zhuzi");
		}
		Transform wirefenceContainer  = scene.transform.Find("kuangjia");
		if(wirefenceContainer == null)
		{
			wirefenceContainer = scene.transform.Find("static/kuangjia");
		}

		
		// Both containers must be assigned before Init; either may still be null if neither path
		// exists.
		WireFenceCulling.Instance.columnContainer = columnContainer;
		WireFenceCulling.Instance.wirefenceContainer = wirefenceContainer;
		WireFenceCulling.Instance.Init();
		
		Game.GameContext.Instance.context1.movement.EnableGround();
		Game.GameContext.Instance.context2.movement.EnableGround();

        Transform leitai =  scene.transform.Find("leitai");
        if (leitai == null)
        {
            leitai = scene.transform.Find("static/leitai");
        }

        if (leitai == null)
        {
            Transform staticTrans = scene.transform.Find("static");
            leitai = staticTrans.Find("leitai");
        }
        // The leitai object must exist at the root or under static, as its GameObject becomes the
        // shadow target.
        InitCharacterShadow(leitai.gameObject);
	}

	
	/// <summary>
	/// Leaves lightmaps untouched for scene_1; for other scenes it replaces the lightmap list with
	/// a single far map loaded from the scene's folder and clears light probes.
	/// </summary>
	private static void InitLightmap(string sceneName)
	{
		if(sceneName == "scene_1")
		{
			return;
		}
		LightmapData lightmapData = new LightmapData();
		lightmapData.lightmapFar = 
			Resources.Load<Texture2D>(string.Format("Prefabs/Scene/{0}/LightmapFar-0",sceneName));
		LightmapSettings.lightmaps = new LightmapData[]{lightmapData};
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
        if (Game.GameContext.Instance.context1.characterShadow != null)
        {
            Game.GameContext.Instance.context1.characterShadow.target = target;
            Game.GameContext.Instance.context2.characterShadow.target = target;
            Game.GameContext.Instance.context1.characterShadow.Init();
            Game.GameContext.Instance.context2.characterShadow.Init();
        }
    }
}
