using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box: a title and a message; OK runs the callback, then closes the box.
/// </summary>
public class messageShow : MonoBehaviour
{
    private Action callback;

    void Awake()
    {
        NewEventInterface.AddOnEvent(transform.Find("ok"), ok);
    }

    public void showMessage(string title, string message, Action cb)
    {
        transform.Find("title").GetComponent<Text>().text = title;
        transform.Find("message").GetComponent<Text>().text = message;
        callback = cb;
    }

    void ok(Transform tr)
    {
        if (callback != null)
            callback();
        close();
    }

    public void close()
    {
        GameManager.messageShowObj = null;
        Destroy(gameObject);
    }
}
