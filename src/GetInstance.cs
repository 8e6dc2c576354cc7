using UnityEngine;

/// <summary>
/// The one T, made on its own object that is kept across scene loads.
/// </summary>
public class GetInstance<T> where T : MonoBehaviour
{
    private static T instance = null;

    public static T Instance()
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
