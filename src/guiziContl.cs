using UnityEngine;

/// <summary>
/// A close-up panel, numbered within its scene; over() closes it and counts it as finished.
/// </summary>
public class guiziContl : MonoBehaviour
{
    public int guiziID;
    public int sceneInGame;

    public void over()
    {
        SQLManager.GetInstance().AddOverGuiZi(GameManager.cur_level, sceneInGame, guiziID);
        gameObject.SetActive(false);
    }
}
