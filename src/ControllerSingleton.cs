/*
 * Gives each component type T one lazily found instance. The first Instance call searches the
 * scene and, if none exists, creates a new GameObject holding T.
 */
using UnityEngine;



public class ControllerSingleton<T> : MonoBehaviour where T : Component
{
    static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    GameObject obj = new GameObject("___ControllerSingletonOB___");
                    _instance = obj.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }

}
