using UnityEngine;

/// <summary>
/// One instance per type: Instance gives the live one, finding it in the scene or creating it on a new
/// GameObject; Init runs once when an instance becomes the singleton.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;
    private bool _initialized;

    public static bool HasInstance
    {
        get { return _instance != null; }
    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                T found = FindObjectOfType<T>();
                if (found != null)
                    Establish(found);
                else
                    CreateInstance(false);
            }
            return _instance;
        }
    }

    /// <summary>
    /// The live instance, or a new one; dontDestroy keeps it across scene loads.
    /// </summary>
    public static T CreateInstance(bool dontDestroy)
    {
        if (_instance == null)
        {
            Establish(new GameObject(typeof(T).Name).AddComponent<T>());
        }
        if (dontDestroy)
        {
            DontDestroyOnLoad(_instance.gameObject);
        }
        return _instance;
    }

    private static void Establish(T instance)
    {
        _instance = instance;
        if (!instance._initialized)
        {
            instance._initialized = true;
            instance.Init();
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            Establish((T)this);
        }
    }

    protected virtual void Init()
    {
    }
}
