using UnityEngine;
using Game;

namespace Player
{
    /// <summary>
    /// the distance between the two fighters, and whether it is too close or too far to fight.
    /// </summary>
    public class PlayerDistance : SingletonComponent<PlayerDistance>
    {
        /// <summary>
        /// nearer than this the fighters are too close.
        /// </summary>
        public float closeDistance = 1.0f;

        /// <summary>
        /// farther than this a blow does not reach.
        /// </summary>
        public float farDistance = 1.6f;

        public float CurDistance
        {
            get
            {
                Vector3 d = GameContext.Instance.context1.transform.position - GameContext.Instance.context2.transform.position;
                return new Vector2(d.x, d.z).magnitude;
            }
        }

        public bool IsDistanceTooClose()
        {
            return CurDistance < closeDistance;
        }

        public bool IsDistanceTooFar()
        {
            return CurDistance > farDistance;
        }

        /// <summary>
        /// whether the distance, changed by acc, would still be too far.
        /// </summary>
        public bool IsDistanceFarAddAcc(float acc)
        {
            return CurDistance + acc > farDistance;
        }

        /// <summary>
        /// how far a moving attack must carry the attacker to reach.
        /// </summary>
        public float DistanceGap(string moveAttack)
        {
            return Mathf.Max(0, CurDistance - closeDistance);
        }
    }
}
