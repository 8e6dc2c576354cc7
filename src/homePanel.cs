using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home screen; its gold label shows the stored gold.
/// </summary>
public class homePanel : MonoBehaviour
{
    public static homePanel instance = null;

    void Awake()
    {
        instance = this;
    }

    public void upDataGold()
    {
        transform.Find("gold").GetComponent<Text>().text = GameManager.GetInstance().getGoldCount() + "";
    }
}
