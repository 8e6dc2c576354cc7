using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Says that a level is locked; OK buys the unlock of the levels, cancel closes.
/// </summary>
public class messageBox : MonoBehaviour
{
    void Awake()
    {
        NewEventInterface.AddOnEvent(transform.Find("ok"), ok);
        NewEventInterface.AddOnEvent(transform.Find("cancel"), cancel);
    }

    public void showBox(int level)
    {
        transform.Find("message").GetComponent<Text>().text = "第" + level + "关未解锁";
    }

    void ok(Transform tr)
    {
        close();
        GameManager.GetInstance().BuyProduct(PayManager.LevelUnlock);
    }

    void cancel(Transform tr)
    {
        close();
    }

    void close()
    {
        GameManager.messageShowObj = null;
        Destroy(gameObject);
    }
}
