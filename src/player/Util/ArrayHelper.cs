/*
 * Shuffles a list in place with a Fisher–Yates pass, swapping each slot, from the end down, with a
 * random slot at or before it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace player.Util
{
    public static class ArrayHelper
    {
        // 洗牌
        public static void Shuffle<T>(IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }
    }
}
