using UnityEngine;

// A script that exists once: Instance finds it in the scene or creates an object named after T, then calls Init() once.
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                _instance.Init();
            }
            return _instance;
        }
    }

    public virtual void Init()
    {
    }
}
