using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's UI root: the names of the items held, and the ad background.
/// </summary>
public class uiManager : MonoBehaviour
{
    public static uiManager instance = null;

    public List<string> itemListName = new List<string>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Hides the background kept for the banner, once ads are removed.
    /// </summary>
    public void HeidADBG()
    {
        Transform bg = transform.Find("ADBG");
        if (bg != null)
            bg.gameObject.SetActive(false);
    }
}
