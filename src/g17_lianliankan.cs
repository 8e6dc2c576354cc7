/*
 * A matching game in which btns[i] and shows[i] are paired by index. The first press reveals its
 * show, hides the button and records the button's name. A second press on a button with the same
 * name reveals that show too. A second press on a different name hides every show and restores
 * every button. When every show is active, OtherCheck is called.
 */
using DG.Tweening;
using UnityEngine;

public class g17_lianliankan : baseGuizi {

    public Transform[] shows;
    public Transform[] btns;
    private string value;

    private void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < shows.Length; i++)
        {
            shows[i].gameObject.SetActive(false);
            // btns is indexed with shows.Length, so it needs at least as many entries as shows.
            btns[i].gameObject.SetActive(true);
        }
        value = "";
    }

    private void click(Transform go, object[] obj)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        int id = (int)obj[0];
        if (!value.Equals(""))
        {
            if (go.name.Equals(value))
            {
                shows[id].gameObject.SetActive(true);
                value = "";
                go.gameObject.SetActive(false);
            }
            else
            {
                for (int i = 0; i < shows.Length; i++)
                {
                    shows[i].gameObject.SetActive(false);
                    btns[i].gameObject.SetActive(true);
                }
                value = "";
                return;
            }
        }
        else
        {
            value = go.name;
            shows[id].gameObject.SetActive(true);
            go.gameObject.SetActive(false);
        }
        for (int i = 0; i < shows.Length; i++)
        {
            // The check runs after both first and second presses, and any hidden show ends it.
            if (!shows[i].gameObject.activeSelf)
            {
                return;
            }
        }
        OtherCheck();
    }
}
