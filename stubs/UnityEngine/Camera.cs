// Stand-in for UnityEngine.Camera: remembers its settings; nothing is drawn.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Depth = 3 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        /// A world point in pixels of the screen; z is its distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            float h = orthographic ? orthographicSize : v.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float w = h * Screen.width / Screen.height;
            return new Vector3((v.x / w + 1) * 0.5f * Screen.width, (v.y / h + 1) * 0.5f * Screen.height, v.z);
        }

        /// The ray from the camera through a point in pixels of the screen.
        public Ray ScreenPointToRay(Vector3 p)
        {
            float h = orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 v = new Vector3((p.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * h, 1f);
            if (orthographic) return new Ray(transform.TransformPoint(new Vector3(v.x, v.y, 0f)), transform.forward);
            return new Ray(transform.position, transform.TransformDirection(v));
        }

        /// The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }
}
