/*
 * Caches the spawned object's T component in a static field. Once that object is destroyed,
 * Unity's null check makes the next read spawn it again.
 */
using UnityEngine;
using brinenor.unity.extension;

/// <summary>
/// 挂在 Resources/Config 下同名预设上的单例：第一次用到时实例化预设，切场景不销毁
/// 配置值在预设里调
/// </summary>
public class PrefabSingleton<T> : BaseMonoBehaviour where T : PrefabSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // Needs a prefab under Resources/Config named exactly like the subclass.
                GameObject go = (GameObject)Instantiate(Resources.Load("Config/" + typeof(T).Name));
                go.name = typeof(T).Name;
                DontDestroyOnLoad(go);
                instance = go.GetComponent<T>();
            }
            return instance;
        }
    }
}
