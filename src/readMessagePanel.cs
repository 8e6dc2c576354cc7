/*
 * Shows the text of an id from otherInfo and, on a tap anywhere on the panel, closes itself and
 * then runs the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A talk: a tap ends it, then the callback runs.
/// </summary>
public class readMessagePanel : MonoBehaviour
{
    public delegate void talkOverCallback();

    private talkOverCallback callback;

    void Awake()
    {
        NewEventInterface.AddOnEvent(transform, tap);
    }

    public void showTalk(int id, talkOverCallback cb)
    {
        transform.Find("text").GetComponent<Text>().text = otherInfo.getInfo(id);
        callback = cb;
    }

    void tap(Transform tr)
    {
        // close runs before the callback, so a new panel that the callback puts in talkPanelOBJ is
        // not cleared by this one.
        close();
        if (callback != null)
            callback();
    }

    public void close()
    {
        // Cleared only while it still points at this panel, so a newer panel's reference is kept.
        if (GameManager.talkPanelOBJ == gameObject)
            GameManager.talkPanelOBJ = null;
        Destroy(gameObject);
    }
}
