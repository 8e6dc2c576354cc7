using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level scene: its item bar, the held item, and the saved state shown again when it starts.
/// </summary>
public class gameSceneManager : MonoBehaviour
{
    public static gameSceneManager instance = null;

    /// <summary>
    /// Items are laid in this bar.
    /// </summary>
    public Transform itemBar;

    private GameObject selectOBJ;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Every puzzle of the scene takes its saved open state, or its DefaultValue, the items held in
    /// this level come back to the bar, and the level's hint pages are read for changeCurPage.
    /// </summary>
    void Start()
    {
        GameManager.GetInstance().setHaveOverPage();
        foreach (GameObject root in FindRoots())
        {
            foreach (baseGuizi guizi in root.GetComponentsInChildren<baseGuizi>(true))
            {
                if (guizi.saveOpenInfoKey == "")
                    continue;
                int scene = guizi.isItemPanelShow ? 0 : guizi.sceneInGame;
                guizi.gameObject.SetActive(SQLManager.GetInstance().GetOPState(guizi.saveOpenInfoKey, guizi.LevelInGame, scene, guizi.DefaultValue));
            }
        }
        foreach (string name in SQLManager.GetInstance().GetHeldItems(GameManager.cur_level))
        {
            getItem(null, name);
        }
    }

    List<GameObject> FindRoots()
    {
        List<GameObject> roots = new List<GameObject>();
        foreach (Transform tr in FindObjectsOfType<Transform>())
        {
            if (tr.parent == null)
                roots.Add(tr.gameObject);
        }
        return roots;
    }

    /// <summary>
    /// An object of the scene by name, inactive ones included.
    /// </summary>
    public GameObject FindGlobalOBJ(string name)
    {
        foreach (GameObject root in FindRoots())
        {
            foreach (Transform tr in root.GetComponentsInChildren<Transform>(true))
            {
                if (tr.name == name)
                    return tr.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Puts an item named name in the bar, showing item1/name; from is where it was picked up.
    /// </summary>
    public void getItem(Transform from, string name, int count = 1)
    {
        GameObject item = new GameObject(name);
        item.transform.SetParent(itemBar, false);
        item.AddComponent<Image>();
        GameObject daoju = new GameObject("daoju");
        daoju.transform.SetParent(item.transform, false);
        daoju.AddComponent<Image>().sprite = Resources.Load<Sprite>("item1/" + name);
        if (from != null)
        {
            daoju.transform.position = from.position;
            daoju.transform.DOLocalMove(Vector3.zero, 0.5f);
        }
        NewEventInterface.AddOnEvent(item.transform, selectItem);
        uiManager.instance.itemListName.Add(name);
    }

    /// <summary>
    /// A tap selects the item; a second tap on it drops the selection.
    /// </summary>
    void selectItem(Transform tr)
    {
        if (selectOBJ == tr.gameObject)
            selectOBJ = null;
        else
            selectOBJ = tr.gameObject;
    }

    public GameObject GetSelectOBJ()
    {
        return selectOBJ;
    }

    public void useItem(string name, bool remove)
    {
        if (selectOBJ != null && selectOBJ.name == name)
            selectOBJ = null;
        if (!remove)
            return;
        Transform item = itemBar.Find(name);
        if (item != null)
            Destroy(item.gameObject);
        uiManager.instance.itemListName.Remove(name);
        SQLManager.GetInstance().ChangeGetItemState(name, GameManager.cur_level, false);
    }
}
