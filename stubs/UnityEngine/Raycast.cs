// Stand-in for UnityEngine.Ray, RaycastHit and Physics.Raycast: a ray meets the world boxes of the active, enabled
// BoxColliders on the layers of the mask (slab method); the nearest hit within the distance is the answer.
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.normalized;
        }

        public Vector3 direction { get { return dir; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static partial class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in EngineLoop.AllObjects().Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.GetComponents<BoxCollider>()).Where(b => b.enabled && !b.destroyed))
            {
                float d = Enter(ray, box);
                if (d <= maxDistance && d < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, distance = d };
            }
            return hitInfo.collider != null;
        }

        /// The distance along the ray at which it enters the box (0 from inside), or infinity when it misses.
        static float Enter(Ray ray, BoxCollider box)
        {
            Vector3 min, max;
            box.WorldBounds(out min, out max);
            float near = 0f, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < min[i] || o > max[i]) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return float.PositiveInfinity;
            }
            return near;
        }
    }
}
