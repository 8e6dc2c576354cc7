using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A question with up to four choices, sele1 to sele4; the tapped choice goes to the callback.
/// </summary>
public class readSeleInfoPanel : MonoBehaviour
{
    public delegate void seleOverCallback(int sele);

    private seleOverCallback callback;

    public void showTalk(int id, seleOverCallback cb, int seleNumb)
    {
        transform.Find("text").GetComponent<Text>().text = otherInfo.getInfo(id);
        callback = cb;
        for (int i = 1; i <= 4; i++)
        {
            Transform sele = transform.Find("sele" + i);
            sele.gameObject.SetActive(i <= seleNumb);
            NewEventInterface.AddOnEvent(sele, choose, i);
        }
    }

    void choose(Transform tr, params object[] args)
    {
        if (GameManager.SelePanelOBJ == gameObject)
            GameManager.SelePanelOBJ = null;
        Destroy(gameObject);
        if (callback != null)
            callback((int)args[0]);
    }
}
