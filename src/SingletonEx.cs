using UnityEngine;

/// <summary>
/// MonoBehaviour singleton that lives for the whole run: the first use of Instance makes a GameObject named after
/// T, kept across scene loads, and adds T to it (through AddComponent, so T may hide its constructor).
/// </summary>
public class SingletonEx<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }
}
