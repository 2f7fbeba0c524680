using UnityEngine;

/// <summary>
/// A component of which the scene holds one. instance is set in Awake; a subclass that declares its
/// own Awake is found in the scene on first use instead.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        _instance = this as T;
    }
}
