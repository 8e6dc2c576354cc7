using UnityEngine;

/// <summary>
/// The "more games" service; the game only makes sure it exists.
/// </summary>
public class MoreGameManager : MonoBehaviour
{

    public static MoreGameManager GetInstance()
    {
        return global::GetInstance<MoreGameManager>.Instance();
    }
}
