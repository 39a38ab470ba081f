/*
 * Copies every public instance field of the static type T from one object to another; properties
 * and non-public fields are left alone.
 */
using System.Reflection;

namespace player.Util
{
    public static class ReflectionHelper
    {
        // 把 from 的公有字段逐个拷到 to
        public static void CopyFieldsValue<T>(T from, T to)
        {
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(to, field.GetValue(from));
            }
        }
    }
}
