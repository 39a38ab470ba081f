/*
 * Base class that looks up its transform and gameObject on first access and keeps them in fields,
 * so later reads return the stored references.
 */
using UnityEngine;

namespace brinenor.unity.extension
{
    public class BaseMonoBehaviour : MonoBehaviour
    {
        private Transform mTransform=null;

        private GameObject mGameObject=null;

        public Transform transformCached
        {
            get
            {
                // The field stays null until first access, and the lookup then runs once.
                if (mTransform == null)
                {
                    mTransform = transform;
                }
                return mTransform;
            }
        }

        public GameObject gameObjectCached
        {
            get
            {
                if (mGameObject == null)
                {
                    mGameObject = gameObject;
                }
                return mGameObject;
            }
        }

    }
}
