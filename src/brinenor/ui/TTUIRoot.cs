using UnityEngine;
using jalriNor.Unity.GameObjects;

namespace brinenor.ui
{
    public class TTUIRoot : MonoBehaviour
    {

        private static TTUIRoot mInstance = null;

        private static TTUIRoot mBgInstance = null;

        public static TTUIRoot BgInstance
        {
            get
            {
                if (mBgInstance == null)
                {
                    mBgInstance = InitRoot("Bg", 2, new Vector3(100, 100, 0));
                }
                return mBgInstance;
            }
        }

        public static TTUIRoot Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = InitRoot("UI Root", 10, new Vector3(-10, 0, 0));
                }
                return mInstance;
            }
        }

        private static TTUIRoot InitRoot(string rootName, int depth, Vector3 position,bool enableUICamera=true)
        {
            GameObject uiRoot = GameObject.Find(rootName);
            if (uiRoot == null)
            {
                uiRoot = new GameObject(rootName);
            }
            uiRoot.transform.position = position;
            DontDestroyOnLoad(uiRoot);
            uiRoot.layer = LayerMask.NameToLayer("UI");
            var r = uiRoot.GetComponent<TTUIRoot>();
            if (r != null && r.fixedRoot != null)
            {
                return r;
            }
            if (r == null)
            {
                r = uiRoot.AddComponent<TTUIRoot>();
            }
            r.root = uiRoot.transform;
            var uir = uiRoot.GetComponent<UIRoot>();
            if (uir == null)
            {
                uir = uiRoot.AddComponent<UIRoot>();
            }
            uir.scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
            uir.manualHeight = 480;
            uir.minimumHeight = 320;
            uir.maximumHeight = 1536;
            var transform = uiRoot.transform.FindChild("Camera");
            GameObject c;
            if (transform == null)
                c = new GameObject("Camera");
            else c = transform.gameObject;
            GameObject.DontDestroyOnLoad(c);
            c.layer = LayerMask.NameToLayer("UI");
            c.transform.parent = uiRoot.transform;
            c.transform.localPosition = Vector3.zero;
            c.transform.localScale = Vector3.one;
            c.transform.rotation = Quaternion.identity;
            Camera cr = c.GetComponent<Camera>();
            if (cr == null)
            {
                cr = c.AddComponent<Camera>();
            }
            cr.orthographicSize = 1;
            cr.clearFlags = CameraClearFlags.Depth;
            cr.orthographic = true;
            cr.cullingMask = (1 << LayerMask.NameToLayer("UI")) | (1 << LayerMask.NameToLayer("UI3DEffect"));
            cr.nearClipPlane = -10.0f;
            cr.farClipPlane = 10.0f;
            cr.depth = depth;
            r.uiCamera = cr;
            if (c.GetComponent<UICamera>() == null && enableUICamera)
            {
                c.AddComponent<UICamera>();
            }
            GameObject child;
            child=CreateSubPanelForRoot(r);
            child.name = "FixedRoot";
            r.fixedRoot = child.transform;

            child = CreateSubPanelForRoot(r);
            child.name = "NormalRoot";
            r.normalRoot = child.transform;

            child = CreateSubPanelForRoot(r);
            child.name = "PopupRoot";
            r.popupRoot = child.transform;

            r.gameObject.AddComponent<AudioSource>();
            return r;
        }

        private static void CreateEffectCamera(Camera uiCamera)
        {
            GameObject c=new GameObject("EffectCamera");
            Camera cr = c.AddComponent<Camera>();
            GameObjectHelper.SetLayer(cr.transform, "UIEffect", true);
            cr.depth = uiCamera.depth+1;
            cr.orthographic = uiCamera.orthographic;
            cr.orthographicSize = uiCamera.orthographicSize;
            cr.rect = uiCamera.rect;
            cr.cullingMask = 1<<LayerMask.NameToLayer("UIEffect");
            cr.farClipPlane = uiCamera.farClipPlane;
            cr.nearClipPlane = uiCamera.nearClipPlane;
            cr.clearFlags = CameraClearFlags.Depth;
            cr.transform.parent = uiCamera.transform;
            cr.transform.ZeroLocalPosRot();
        }

        private static GameObject CreateSubPanelForRoot(TTUIRoot root)
        {
            GameObject root2 = new GameObject("Root");
            GameObject.DontDestroyOnLoad(root2);
            root2.layer = LayerMask.NameToLayer("UI");
            root2.transform.parent = root.uiCamera.transform;
            root2.transform.localScale = Vector3.one;
            return root2;
        }

        public Transform root;
        public Transform fixedRoot;
        public Transform normalRoot;
        public Transform popupRoot;
        public Camera uiCamera;

        void OnDestroy()
        {
            if (mInstance == this)
                mInstance = null;
        }
    }
}
