/*
 * Provides two base classes for single-instance components. Both resolve Instance lazily by
 * finding a GameObject named underscore plus the type name, creating it if absent, and reusing or
 * adding the component there. SingletonScript also lets Awake pick a winner when a second copy
 * appears, while GlobalSingletonScript keeps its object across scene loads and destroys later
 * copies.
 */
using brinenor.unity.extension;
using UnityEngine;
using jalriNor.Devs;

namespace jalriNor.Unity
{
	public class SingletonScript<TInstance> :BaseMonoBehaviour where TInstance : SingletonScript<TInstance>
    {
        protected static TInstance mInstance;
		
		private static object _lock = new object();
        //线程安全
        public static TInstance Instance
        {
            get
            {
                lock (_lock)
                {
                    if (mInstance == null)
                    {
                        // For example, PlayingBgMusic looks for, or creates, an object named
                        // _PlayingBgMusic.
                        GameObject singletonObject = GameObject.Find("_" + typeof(TInstance).Name);
                        if (singletonObject == null)
                        {
                            singletonObject = new GameObject("_" + typeof(TInstance).Name);
                        }
                        TInstance instance = singletonObject.GetComponent<TInstance>();
                        if (instance == null)
                        {
                            instance = singletonObject.AddComponent<TInstance>();
                        }

                        mInstance = instance;
                        return instance;
                    }
                }
                return mInstance;
            }
        }

		public bool IsDontDestroy;
		
		protected virtual void Awake()
		{
			// The first instance to wake, or a repeated Awake of it, becomes the instance.
			if (mInstance == null || mInstance == this)
			{
				mInstance = this as TInstance;
				if(IsDontDestroy)
				    DontDestroyOnLoad(gameObject);
			}
			else
			{
				// With IsDontDestroy the existing instance wins and the newcomer's object is
				// removed; otherwise the old component is destroyed and the newcomer replaces it.
				if(IsDontDestroy)
				{
					Destroy(gameObject);
				}
				else
				{
					if(mInstance!=null)
						Destroy(mInstance);
					mInstance = this as TInstance;
				}
			}
		}
	}
	
	//a singleton that always exists in scene
	public class GlobalSingletonScript<T> : BaseMonoBehaviour where T : Component
	{
		private static readonly object syslock = new object ();
		
		private static T mInstance;
		public static T Instance
		{
			get
			{
				lock (syslock)
				{
					if (!isInit)
					{
						Init();
					}
				}
				isInit = true;
				return mInstance;
			}
		}
		
		private static bool isInit = false;
		private static void Init()
		{		
			GameObject singletonObject = GameObject.Find("_" + typeof(T).Name);
			if (singletonObject == null)
			{
				singletonObject = new GameObject("_" + typeof(T).Name);              
			}				
			DontDestroyOnLoad(singletonObject);
			T singleton = singletonObject.GetComponent<T>();
			if (singleton == null)
			{				
				singleton = singletonObject.AddComponent<T>();
			}            

			mInstance = singleton;
		}
		void Awake()
		{
			// During Init, AddComponent wakes the new component while isInit is still false, so
			// only copies appearing afterwards are destroyed.
			if(isInit && mInstance!=null)
			{
				Destroy(gameObject);
				
				Logger.D("GlobalSingleton: awake duplicate instance "+name);
			}
		}
	}
}
