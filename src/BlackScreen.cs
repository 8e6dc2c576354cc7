using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A black screen with a line of text; after its time the level moves to another scene and a talk
/// starts.
/// </summary>
public class BlackScreen : MonoBehaviour
{
    public void show(int toscreen, int talkId, string st1, float flo)
    {
        transform.Find("text").GetComponent<Text>().text = st1;
        timerManager.GetInstance().addTimer(transform, flo, (timerID, args) =>
        {
            GameManager.GetInstance().SetCurScene(toscreen);
            Destroy(gameObject);
            GameManager.GetInstance().showTalk(talkId);
        });
    }
}
