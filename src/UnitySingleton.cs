using UnityEngine;

/// <summary>
/// One instance for the whole run: the one in the scene, else a new object kept across scenes.
/// </summary>
public class UnitySingleton<T> : BaseMonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
