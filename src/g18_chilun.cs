/*
 * A gear board. The slots in btns take the gears g18_da, g18_zhong1, g18_zhong2 and g18_xiao from
 * the scene's selection, and pressing an occupied slot gives its gear back. value holds a gear
 * name for each slot. It is saved as one comma-joined string through SetOtherInfo after every
 * press and restored in Start. check changes GameManager's page for each correctly filled slot and
 * calls OtherCheck once slots 0, 1, 4 and 7 all hold their gears.
 */
using DG.Tweening;
using UnityEngine;

public class g18_chilun : baseGuizi {

    public Transform[] btns;
    public Transform[] shows;
    private string[] value;

    private void Start()
    {
        // The default of seven commas splits into eight empty names. btns must not have more
        // entries than value.
        string str = GetOtherInfo("g18_chilun", ",,,,,,,", -1, -1);
        value = str.Split(',');
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
            if (!value[i].Equals(""))
            {
                // A restored name reactivates the child of the same name under its slot.
                btns[i].Find(value[i]).gameObject.SetActive(true);
            }
        }
    }

    private void click(Transform go ,object[] obj)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        int id = (int)obj[0];
        GameObject item = gameSceneManager.instance.GetSelectOBJ();
        // Returning a gear is checked first, so pressing an occupied slot empties it even when a
        // gear is selected.
        Transform empty = hasItem(go);
        if (empty != null)
        {
            string name = empty.name;
            empty.gameObject.SetActive(false);
            // The returned gear takes the shows[id] child of the same name as its source, and its
            // collected state is set to true.
            gameSceneManager.instance.getItem(shows[id].Find(name), name, 1);
            SQLManager.GetInstance().ChangeGetItemState(name, LevelInGame, true);
            value[id] = "";
        }
        else if(item != null)
        {
            if (item.name.Equals("g18_da") || item.name.Equals("g18_zhong1") || item.name.Equals("g18_zhong2") || item.name.Equals("g18_xiao"))
            {
                value[id] = item.name;
                Transform g18_da = item.transform.Find("daoju");
                // A copy of the item's "daoju" child is moved under uiManager and flown to the
                // slot over 0.5 s. The timer reveals the placed gear at the same 0.5 s.
                Transform ItemClone = Instantiate(g18_da, g18_da.position, g18_da.rotation, g18_da.parent);
                ItemClone.SetParent(uiManager.instance.transform, true);
                timerManager.GetInstance().addTimer(0.5f, showPlaced, btns[id].Find(item.name));
                ItemClone.DOMove(go.position, 0.5f).OnKill(() =>
                {
                    DestroyObject(ItemClone.gameObject);
                });
                gameSceneManager.instance.useItem(item.name, true);
            }
        }
        saveValue();
        check();
    }
    private Transform hasItem(Transform go)
    {
        for (int i = 0; i < go.childCount; i++)
        {
            if (go.GetChild(i).gameObject.activeSelf)
            {
                return go.GetChild(i);
            }
        }
        return null;
    }

    private void showPlaced(int id ,object tr1)
    {
        Transform tr = (Transform)tr1;
        tr.gameObject.SetActive(true);
        if (tr.GetComponent<UnityEngine.UI.Image>() != null)
        {
            // Tweens with zero duration make the image invisible and zero-sized at once. It then
            // grows with OutBack and fades in over 0.3 s.
            tr.GetComponent<UnityEngine.UI.Image>().DOFade(0f, 0);
            tr.DOScale(0, 0);
            tr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
            tr.GetComponent<UnityEngine.UI.Image>().DOFade(1f, 0.3f);
        }
    }

    private void saveValue()
    {
        string str = "";
        for (int i = 0; i < value.Length; i++)
        {
            // No comma follows the last entry, so Split in Start yields the same number of slots.
            if( i != value.Length - 1)
            {
                str += value[i] + ",";
            }
            else
            {
                str += value[i];
            }
        }
        SetOtherInfo("g18_chilun", str, -1, -1);
    }

    private void check()
    {
        // These page changes repeat on every press for as long as a slot holds its gear.
        if (value[7].Equals("g18_da"))
        {
            GameManager.GetInstance().changeCurPage(12);
        }
        // Contains accepts either g18_zhong1 or g18_zhong2 in slots 4 and 0.
        if (value[4].Contains("g18_zhong"))
        {
            GameManager.GetInstance().changeCurPage(13);
        }
        if (value[1].Equals("g18_xiao"))
        {
            GameManager.GetInstance().changeCurPage(14);
        }
        if (value[0].Contains("g18_zhong"))
        {
            GameManager.GetInstance().changeCurPage(15);
        }
        if (value[0].Contains("g18_zhong") && value[1].Equals("g18_xiao") && value[4].Contains("g18_zhong") && value[7].Equals("g18_da"))
        {
            OtherCheck();
        }
    }
}
