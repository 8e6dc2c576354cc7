using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Util
{
    public static void SetActive(GameObject go, bool state)
    {
        // Null GameObject is ignored, but the Transform overload still dereferences a null
        // Transform before reaching this check.
        if (go == null) return;
        // Only calls SetActive when the state differs.
        if (go.activeSelf != state)
        {
            go.SetActive(state);
        }
    }

    public static void SetActive(Transform go, bool state)
    {
        SetActive(go.gameObject, state);
    }
}

public class animCB : MonoBehaviour
{
    public System.Action cb;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Runs cb if one is assigned; nothing happens when it is null.
    /// </summary>
    public void OverCB()
    {
        if (cb != null) cb();
    }
}
