/// <summary>
/// One lazily created instance per type; a subclass shares it, so ScriptManager.Singleton and
/// SingletonTemplate&lt;ScriptManager&gt;.Singleton are the same object.
/// </summary>
public class SingletonTemplate<T> where T : new()
{
    private static T instance;

    public static T Singleton
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
