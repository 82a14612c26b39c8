/*
 * Gives each subclass type one shared instance. It is found in the scene, or else created on a new
 * object that persists across scene loads the first time it is read.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour {
    static T s_Instance;
    static bool s_IsDestroyed;

    public static T Instance {
        get 
        {
            // Once an instance has been destroyed, reads return null instead of creating a new
            // one.
            if(s_IsDestroyed)
                return null;

            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType (typeof(T)) as T;
                if (s_Instance == null) {
                    GameObject go = new GameObject ("" + typeof(T).Name);
                    DontDestroyOnLoad (go);
                    s_Instance = go.AddComponent (typeof(T)) as T;
                }
            }
            return s_Instance;
        }
    }

    protected virtual void OnDestroy()
    {
        if(s_Instance)
            Destroy(s_Instance);

        s_Instance = null;

        s_IsDestroyed = true;
    }

    public bool IsLive()
    {
        return s_IsDestroyed;
    }
}
