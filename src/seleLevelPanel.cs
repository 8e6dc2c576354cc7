using UnityEngine;

/// <summary>
/// The level select screen.
/// </summary>
public class seleLevelPanel : MonoBehaviour
{
    public static seleLevelPanel instance = null;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens every level.
    /// </summary>
    public void Unlock()
    {
        for (int level = 1; level <= GameManager.Max_level; level++)
        {
            GameManager.UnlockLevel(level);
        }
    }
}
