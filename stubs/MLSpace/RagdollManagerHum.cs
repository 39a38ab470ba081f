// Stand-in for the MLSpace ragdoll asset's humanoid RagdollManagerHum: a RagdollManager whose blend back to the
// animator plays the named state.
using UnityEngine;

namespace MLSpace
{
    public class RagdollManagerHum : RagdollManager
    {
        public void BlendToMecanim(string stateName)
        {
            BlendToMecanim();
            Animator animator = GetComponentInParent<Animator>() ?? transform.root.gameObject.GetComponentInChildren<Animator>();
            if (animator != null)
            {
                animator.Play(stateName);
            }
        }
    }
}
