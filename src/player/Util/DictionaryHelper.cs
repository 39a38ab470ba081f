/*
 * Stores a value under a key only when the key is absent or the value beats the stored one, so
 * each key keeps its maximum.
 */
using System.Collections.Generic;

namespace player.Util
{
    public static class DictionaryHelper
    {
        // 只保留较大的值
        public static void UpdateGreaterValue<TKey>(Dictionary<TKey, int> dict, TKey key, int value)
        {
            int old;
            if (!dict.TryGetValue(key, out old) || value > old)
            {
                dict[key] = value;
            }
        }
    }
}
