// Stand-in for UnityEngine's colliders: trigger BoxColliders whose world boxes overlap send OnTriggerEnter
// (the first frame) and OnTriggerStay (the frames after) to their objects' components; CharacterController.Move
// moves the transform and stands it on the ground (y = 0). No rigid bodies, no forces.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// The world-space bounds of the box as turned by its transform: min and max corners.
        internal void WorldBounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = transform.TransformPoint(corner);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get { return transform.position.y <= 0f; } }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            if (p.y < 0f) p.y = 0f;
            transform.position = p;
        }
    }

    public static partial class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// One frame of trigger contacts; the loop calls it after the coroutines.
        internal static void Step()
        {
            List<BoxCollider> boxes = EngineLoop.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>())
                .Where(b => b.enabled && !b.destroyed).ToList();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !a.isTrigger && !b.isTrigger || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    a.gameObject.SendMessage(message, b);
                    b.gameObject.SendMessage(message, a);
                }
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.WorldBounds(out amin, out amax);
            b.WorldBounds(out bmin, out bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }
    }
}
