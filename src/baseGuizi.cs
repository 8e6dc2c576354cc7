using UnityEngine;

/// <summary>
/// The base of every level puzzle and scene step. A solved puzzle opens openOBJ and hides closeOBJ,
/// and each one's state is saved under the key of its own baseGuizi, so gameSceneManager shows it
/// again in a new scene.
/// </summary>
public class baseGuizi : MonoBehaviour
{
    public string saveOpenInfoKey = "";
    /// <summary>
    /// Whether this object is shown when nothing is saved for it.
    /// </summary>
    public bool DefaultValue;
    public int LevelInGame;
    public int sceneInGame;
    /// <summary>
    /// Shown in the item panel rather than in a scene, so its state is saved with scene 0.
    /// </summary>
    public bool isItemPanelShow;

    public Transform[] openOBJ;
    public Transform[] closeOBJ;
    public Transform[] canOpNeed;

    public void Awake()
    {
    }

    public void OnEnable()
    {
    }

    /// <summary>
    /// True when every object in canOpNeed is active; with none listed it is always true.
    /// </summary>
    public bool GetCanOp()
    {
        for (int i = 0; i < canOpNeed.Length; i++)
        {
            if (!canOpNeed[i].gameObject.activeSelf)
                return false;
        }
        return true;
    }

    /// <summary>
    /// A puzzle reports that it is solved.
    /// </summary>
    public void OtherCheck()
    {
        if (GetCanOp())
        {
            onOpen();
        }
    }

    public void onOpen()
    {
        for (int i = 0; i < closeOBJ.Length; i++)
        {
            SaveState(closeOBJ[i], false);
        }
        for (int i = 0; i < openOBJ.Length; i++)
        {
            SaveState(openOBJ[i], true);
        }
    }

    void SaveState(Transform tr, bool open)
    {
        baseGuizi guizi = tr.GetComponent<baseGuizi>();
        if (guizi != null && guizi.saveOpenInfoKey != "")
        {
            int scene = sceneInGame;
            if (guizi.isItemPanelShow)
                scene = 0;
            SQLManager.GetInstance().ChangeOPState(guizi.saveOpenInfoKey, LevelInGame, scene, open);
        }
        tr.gameObject.SetActive(open);
    }

    /// <summary>
    /// This puzzle's own saved text; -1 stands for its own level or scene.
    /// </summary>
    public string GetOtherInfo(string key, string defaultValue, int level = -1, int scene = -1)
    {
        return SQLManager.GetInstance().GetOtherInfo(key, defaultValue, level == -1 ? LevelInGame : level, scene == -1 ? sceneInGame : scene);
    }

    public void SetOtherInfo(string key, string value, int level = -1, int scene = -1)
    {
        SQLManager.GetInstance().SetOtherInfo(key, value, level == -1 ? LevelInGame : level, scene == -1 ? sceneInGame : scene);
    }
}
