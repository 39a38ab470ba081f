namespace jalriNor.Cs
{
    /// One instance of a plain class, made on first use.
    public class Singleton<T> where T : class, new()
    {
        protected static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new T();
                }
                return sInstance;
            }
        }
    }
}
