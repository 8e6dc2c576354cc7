using System;
using UnityEngine;

/// <summary>
/// A short notice that an ad is coming; instance is set while it is open.
/// </summary>
public class NowShowADPanel : MonoBehaviour
{
    public static NowShowADPanel instance = null;

    void Awake()
    {
        instance = this;
    }

    public void showTip(Action cb)
    {
        timerManager.GetInstance().addTimer(transform, 1f, (timerID, args) =>
        {
            if (cb != null)
                cb();
            Destroy(gameObject);
        });
    }
}
