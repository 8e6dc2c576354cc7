using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a tip until it is tapped.
/// </summary>
public class showTipPanel : MonoBehaviour
{
    void Awake()
    {
        NewEventInterface.AddOnEvent(transform, close);
    }

    public void showTalk(int id)
    {
        transform.Find("text").GetComponent<Text>().text = otherInfo.getInfo(id);
    }

    void close(Transform tr)
    {
        GameManager.tipPanelOBJ = null;
        Destroy(gameObject);
    }
}
