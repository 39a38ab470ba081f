namespace yX.Cs
{
    /// The same singleton under the older namespace: one instance for both names.
    public class Singleton<T> : jalriNor.Cs.Singleton<T> where T : class, new()
    {
    }
}
