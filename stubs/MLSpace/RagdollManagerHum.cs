// Stand-in for the MLSpace ragdoll asset (RagdollManagerHum): remembers whether the body has gone limp; a blend
// back to the animator plays the named state.
using UnityEngine;

namespace MLSpace
{
    public class RagdollManagerHum : MonoBehaviour
    {
        public bool isRagdoll { get; private set; }

        public void StartRagdoll()
        {
            isRagdoll = true;
        }

        public void BlendToMecanim(string stateName)
        {
            isRagdoll = false;
            Animator animator = GetComponentInParent<Animator>() ?? transform.root.gameObject.GetComponentInChildren<Animator>();
            if (animator != null)
            {
                animator.Play(stateName);
            }
        }
    }
}
