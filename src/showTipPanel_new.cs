using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a tip for a given time, closes, then runs the callback.
/// </summary>
public class showTipPanel_new : MonoBehaviour
{
    public delegate void OverCallback();

    public void showTalk(int id, float time, OverCallback cb)
    {
        transform.Find("text").GetComponent<Text>().text = otherInfo.getInfo(id);
        timerManager.GetInstance().addTimer(transform, time, (timerID, args) =>
        {
            GameManager.tipPanelOBJ = null;
            Destroy(gameObject);
            if (cb != null)
                cb();
        });
    }
}
