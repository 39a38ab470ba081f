/// Helpers for game objects and widgets; each also serves as an extension method.
public static class GameObjectHelper
{
    /// Null, or a Unity object that has been destroyed.
    public static bool IsNull(this object o)
    {
        return o == null || o is UnityEngine.Object && (UnityEngine.Object)o == null;
    }
}
