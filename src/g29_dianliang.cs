/*
 * Button i toggles light i and one partner light, and OtherCheck runs once every light in shows is
 * on. OnEnable starts with only the last light on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g29_dianliang : baseGuizi {

    public Transform[] shows;
    public Transform[] btns;

    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
    }

    new void OnEnable()
    {
        base.OnEnable();
        //点亮悬浮的电
        for (int i = 0; i < shows.Length; i++)
        {
            shows[i].gameObject.SetActive(false);
        }
        // For example, with five lights only shows[4] starts on. Pressing button 2 then turns
        // shows[2] on and shows[4] off.
        shows[shows.Length - 1].gameObject.SetActive(true);
    }

    void click(Transform go, object[] obj)
    {
        int i = (int)obj[0];

        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        change(shows[i]);
        // Partner mapping: 0 pairs with 2, 1 with 3, 2 with 4, 3 with 0 and 4 with 1, so shows
        // needs at least five entries.
        if(i == 0)
        {
            change(shows[2]);
        }
        else if (i == 1)
        {
            change(shows[3]);
        }
        else if (i == 2)
        {
            change(shows[4]);
        }
        else if (i == 3)
        {
            change(shows[0]);
        }
        else if (i == 4)
        {
            change(shows[1]);
        }
        check();
    }

    void change(Transform tr)
    {
        if (tr.gameObject.activeSelf)
        {
            tr.gameObject.SetActive(false);
        }
        else
        {
            tr.gameObject.SetActive(true);
        }
    }

    void check()
    {
        for (int i = 0; i < shows.Length; i++)
        {
            if (!shows[i].gameObject.activeSelf)
            {
                return;
            }
        }
        OtherCheck();
    }
}
