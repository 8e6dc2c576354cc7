using UnityEngine;

/// <summary>
/// The "more games" service; the game only makes sure it exists.
/// </summary>
public class MoreGameManager : MonoBehaviour
{
    private static MoreGameManager instance = null;

    public static MoreGameManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("MoreGameManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<MoreGameManager>();
        }
        return instance;
    }
}
