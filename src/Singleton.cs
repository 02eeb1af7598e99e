using UnityEngine;

/// <summary>
/// One component per scene reached by type. The component registers itself in Awake; a read
/// before that, or after it was destroyed, looks up the scene's object of type T.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                Object[] found = FindObjectsOfType(typeof(T));
                _instance = (found.Length > 0) ? found[0] as T : null;
            }
            return _instance;
        }
    }

    public static T instance
    {
        get { return Instance; }
    }

    protected virtual void Awake()
    {
        _instance = this as T;
    }
}
