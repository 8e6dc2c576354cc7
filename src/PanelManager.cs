using UnityEngine;

/// <summary>
/// Loads the panels from their prefabs.
/// </summary>
public class PanelManager
{
    private static PanelManager instance = null;

    public static PanelManager GetInstance()
    {
        if (instance == null)
        {
            instance = new PanelManager();
        }
        return instance;
    }

    /// <summary>
    /// Makes the prefab at path under parent and returns it.
    /// </summary>
    public GameObject LoadOther(string path, Transform parent)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        return Object.Instantiate(prefab, parent, false);
    }

    /// <summary>
    /// Closes the purchase waiting panel.
    /// </summary>
    public void closeWaiting()
    {
        GameManager.GetInstance().closeWaiting_();
    }
}
