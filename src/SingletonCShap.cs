/// <summary>
/// Plain C# singleton: the one instance is made on first use.
/// </summary>
public class SingletonCShap<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}
