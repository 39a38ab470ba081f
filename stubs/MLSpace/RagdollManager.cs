// Stand-in for the MLSpace ragdoll asset's RagdollManager (the base of RagdollManagerHum) and BodyColliderScript:
// going limp and blending back change nothing. No physics: a blow's force moves nothing, and a hit reaction (the
// struck parts give for a moment while the animation plays on) leaves the body on its feet.
using UnityEngine;

namespace MLSpace
{
    public class RagdollManager : MonoBehaviour
    {
        /// The layers of the body parts' colliders while the body is limp and while it is animated.
        public string activeColLayerName = "ColliderLayer";
        public string inactiveColLayerName = "ColliderInactiveLayer";

        /// The body goes limp; bodyParts are the struck parts' indices (null: none) and hitForce the blow on them.
        public void StartRagdoll(int[] bodyParts = null, Vector3? hitForce = null)
        {
        }

        public void StartHitReaction(int[] bodyParts, Vector3 hitForce)
        {
        }

        /// The body leaves the ragdoll for the animator's current state.
        public void BlendToMecanim()
        {
        }
    }

    /// One body part's collider: its index among the ragdoll's parts.
    public class BodyColliderScript : MonoBehaviour
    {
        public int index;
    }
}
