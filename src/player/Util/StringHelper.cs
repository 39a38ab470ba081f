/*
 * Splits a separated string into trimmed pieces, optionally parsed as ints; both methods also work
 * as extension methods on string.
 */
using System;

namespace player.Util
{
    public static class StringHelper
    {
        // "1,2,3" -> {1,2,3}
        public static int[] Split2IntegerArray(this string text, char separator)
        {
            string[] parts = Split2StringTrim(text, separator);
            int[] array = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // int.Parse throws on any piece that is not a whole number, such as "a" in "1,a".
                array[i] = int.Parse(parts[i]);
            }
            return array;
        }

        public static string[] Split2StringTrim(this string text, char separator)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new string[0];
            }
            // Null or empty text gives an empty array. Empty entries such as ",," are dropped
            // before trimming, so a piece of only spaces stays as "", which Split2IntegerArray
            // then fails to parse.
            string[] parts = text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = parts[i].Trim();
            }
            return parts;
        }
    }
}
