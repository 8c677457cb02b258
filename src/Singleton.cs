/// <summary>
/// The instance property creates one shared T on its first read. A lock with a second null check
/// lets concurrent first reads build only one object. Depose clears the stored value, so the next
/// read creates a new one.
/// </summary>
public class Singleton<T> where T : new()
{
    protected Singleton()
    {
    }

    protected static T _instance = default(T);
    private static object _objLock = new object();
    public static void Depose()
    {
        _instance = default(T);
    }


    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_objLock)
                {
                    if (_instance == null)
                    {
                        _instance = new T();

                    }
                }
            }

            return _instance;
        }
    }
}
