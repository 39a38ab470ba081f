using UnityEngine;
using brinenor.unity.extension;

namespace Player
{
    /// <summary>
    /// the fighter's shadow on the floor of the cage: it follows the fighter over the target floor.
    /// </summary>
    public class CharacterShadow : BaseMonoBehaviour
    {
        /// <summary>
        /// the floor the shadow lies on.
        /// </summary>
        public GameObject target;

        /// <summary>
        /// the shadow's own object, under the fighter.
        /// </summary>
        public Transform shadow;

        private bool ready;

        public void Init()
        {
            ready = target != null && shadow != null;
        }

        void LateUpdate()
        {
            if (!ready)
            {
                return;
            }
            Vector3 p = transform.position;
            shadow.position = new Vector3(p.x, target.transform.position.y, p.z);
        }
    }
}
