/*
 * Helpers that set a GameObject's active state, ignoring a null GameObject and calling SetActive
 * only when the current state differs; the Transform overload forwards to the GameObject version.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Util
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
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
