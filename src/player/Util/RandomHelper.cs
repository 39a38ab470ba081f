/*
 * Picks an index at random, with a probability proportional to its weight.
 */
using UnityEngine;

namespace player.Util
{
    public static class RandomHelper
    {
        // 按权重随机出一个下标
        public static int RandomWeights(int[] weights)
        {
            int total = 0;
            for (int i = 0; i < weights.Length; i++)
            {
                total += weights[i];
            }
            // r lies in [0, total). For example, with weights {1,3}, an r of 0 gives index 0, and
            // an r of 1 to 3 gives index 1.
            int r = Random.Range(0, total);
            for (int i = 0; i < weights.Length; i++)
            {
                if (r < weights[i])
                {
                    return i;
                }
                r -= weights[i];
            }
            return weights.Length - 1;
        }
    }
}
