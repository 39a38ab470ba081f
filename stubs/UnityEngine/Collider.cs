// Stand-in for UnityEngine.Collider and BoxCollider: remembers its box; the NGUI stand-in fits it to a widget.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
}
