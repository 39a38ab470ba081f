/*
 * Lazily builds two persistent NGUI roots, a main one and a background one, each with its own
 * orthographic UI camera and three containers for fixed, normal and popup pages. InitRoot reuses a
 * scene object of the given name if one exists. It returns that object without further setup when
 * it already has a TTUIRoot with its containers; otherwise it sets up the UIRoot scaling, camera
 * and containers. AbsPage parents pages under these containers and points their stretch and anchor
 * components at the camera.
 */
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
                    // Depth 2 is below the main root's 10, so the background camera draws first
                    // and the main UI draws over it.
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
                    // The main root's camera gets depth 10, and the root is placed away from the
                    // background root's position.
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
            // Position, persistence and layer are applied again even when an existing root is
            // returned below.
            uiRoot.transform.position = position;
            DontDestroyOnLoad(uiRoot);
            uiRoot.layer = LayerMask.NameToLayer("UI");
            var ttRoot = uiRoot.GetComponent<TTUIRoot>();
            // A root whose fixedRoot is already set is returned as it is, without reconfiguring
            // the camera or adding containers.
            if (ttRoot != null && ttRoot.fixedRoot != null)
            {
                return ttRoot;
            }
            if (ttRoot == null)
            {
                ttRoot = uiRoot.AddComponent<TTUIRoot>();
            }
            ttRoot.root = uiRoot.transform;
            var nguiRoot = uiRoot.GetComponent<UIRoot>();
            if (nguiRoot == null)
            {
                nguiRoot = uiRoot.AddComponent<UIRoot>();
            }
            nguiRoot.scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
            nguiRoot.manualHeight = 480;
            nguiRoot.minimumHeight = 320;
            nguiRoot.maximumHeight = 1536;
            var cameraTrans = uiRoot.transform.FindChild("Camera");
            GameObject cameraObject;
            if (cameraTrans == null)
                cameraObject = new GameObject("Camera");
            else cameraObject = cameraTrans.gameObject;
            GameObject.DontDestroyOnLoad(cameraObject);
            cameraObject.layer = LayerMask.NameToLayer("UI");
            cameraObject.transform.parent = uiRoot.transform;
            cameraObject.transform.localPosition = Vector3.zero;
            cameraObject.transform.localScale = Vector3.one;
            cameraObject.transform.rotation = Quaternion.identity;
            Camera camera = cameraObject.GetComponent<Camera>();
            if (camera == null)
            {
                camera = cameraObject.AddComponent<Camera>();
            }
            camera.orthographicSize = 1;
            camera.clearFlags = CameraClearFlags.Depth;
            camera.orthographic = true;
            // The camera sees the UI and UI3DEffect layers. Because it clears only depth, whatever
            // lower-depth cameras drew stays visible underneath.
            camera.cullingMask = (1 << LayerMask.NameToLayer("UI")) | (1 << LayerMask.NameToLayer("UI3DEffect"));
            camera.nearClipPlane = -10.0f;
            camera.farClipPlane = 10.0f;
            camera.depth = depth;
            ttRoot.uiCamera = camera;
            // The UICamera component is added only when it is missing and enableUICamera is true;
            // both roots use the default of true.
            if (cameraObject.GetComponent<UICamera>() == null && enableUICamera)
            {
                cameraObject.AddComponent<UICamera>();
            }
            GameObject child;
            // The containers are parented to the camera, so ttRoot.uiCamera must be set before
            // these calls.
            child=CreateSubPanelForRoot(ttRoot);
            child.name = "FixedRoot";
            ttRoot.fixedRoot = child.transform;

            child = CreateSubPanelForRoot(ttRoot);
            child.name = "NormalRoot";
            ttRoot.normalRoot = child.transform;

            child = CreateSubPanelForRoot(ttRoot);
            child.name = "PopupRoot";
            ttRoot.popupRoot = child.transform;

            // Each full setup adds an AudioSource to the root object.
            ttRoot.gameObject.AddComponent<AudioSource>();
            return ttRoot;
        }

        /// <summary>
        /// Copies the UI camera's projection and clip planes, renders one depth above it so it
        /// draws after it, sees only the UIEffect layer, and is parented to the UI camera.
        /// </summary>
        private static void CreateEffectCamera(Camera uiCamera)
        {
            GameObject effectCameraObject=new GameObject("EffectCamera");
            Camera effectCamera = effectCameraObject.AddComponent<Camera>();
            GameObjectHelper.SetLayer(effectCamera.transform, "UIEffect", true);
            effectCamera.depth = uiCamera.depth+1;
            effectCamera.orthographic = uiCamera.orthographic;
            effectCamera.orthographicSize = uiCamera.orthographicSize;
            effectCamera.rect = uiCamera.rect;
            effectCamera.cullingMask = 1<<LayerMask.NameToLayer("UIEffect");
            effectCamera.farClipPlane = uiCamera.farClipPlane;
            effectCamera.nearClipPlane = uiCamera.nearClipPlane;
            effectCamera.clearFlags = CameraClearFlags.Depth;
            effectCamera.transform.parent = uiCamera.transform;
            effectCamera.transform.ZeroLocalPosRot();
        }

        private static GameObject CreateSubPanelForRoot(TTUIRoot root)
        {
            GameObject subRoot = new GameObject("Root");
            GameObject.DontDestroyOnLoad(subRoot);
            subRoot.layer = LayerMask.NameToLayer("UI");
            subRoot.transform.parent = root.uiCamera.transform;
            subRoot.transform.localScale = Vector3.one;
            return subRoot;
        }

        public Transform root;
        public Transform fixedRoot;
        public Transform normalRoot;
        public Transform popupRoot;
        public Camera uiCamera;

        void OnDestroy()
        {
            // Clears the cached main instance when it is this object, so the next Instance read
            // runs InitRoot again.
            if (mInstance == this)
                mInstance = null;
        }
    }
}
