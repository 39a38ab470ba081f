using UnityEngine;
using brinenor.unity.extension;

namespace Player
{
    /// <summary>
    /// what the AI remembers of the fight to choose its moves: its attacks and hits taken since it last retreated.
    /// </summary>
    public class PlayerStrategy : BaseMonoBehaviour
    {
        /// <summary>
        /// attacks landed since the last retreat.
        /// </summary>
        public int attackNum;

        /// <summary>
        /// hits taken since the last retreat.
        /// </summary>
        public int hittedNum;

        /// <summary>
        /// retreat leaps in a row.
        /// </summary>
        public int retreatJumpNum;

        /// <summary>
        /// the side of the last sideways retreat; NONE when it is over.
        /// </summary>
        public PlayerDirection lastRetreatDir = PlayerDirection.NONE;

        /// <summary>
        /// the fighter leapt: away from the opponent it counts as a retreat, forward it ends one.
        /// </summary>
        public void OnLeap(PlayerDirection dir)
        {
            if (dir == PlayerDirection.FORWARD)
            {
                Reset();
                return;
            }
            retreatJumpNum++;
            attackNum = 0;
            hittedNum = 0;
            lastRetreatDir = dir == PlayerDirection.LEFT || dir == PlayerDirection.RIGHT ? dir : PlayerDirection.NONE;
        }

        public void Reset()
        {
            attackNum = hittedNum = retreatJumpNum = 0;
            lastRetreatDir = PlayerDirection.NONE;
        }
    }
}
