/*
 * Press-and-hold buttons under btns, named "1" to "4", hide letters under shows while they are
 * held and change GameManager's page. Releasing a button shows its letters again. OtherCheck is
 * called once in Start, without any input. OnEnable reactivates every child of shows.
 */
using DG.Tweening;
using UnityEngine;

public class g17_hongwaixian : baseGuizi {

    public Transform shows;
    public Transform btns;

    private void Start()
    {
        for (int i = 0; i < btns.childCount; i++)
        {
            NewEventInterface.AddOnEvent(btns.GetChild(i), downClick, "onDown");
            NewEventInterface.AddOnEvent(btns.GetChild(i), upClick, "onUp");
        }
        OtherCheck();
    }

    private void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < shows.childCount; i++)
        {
            shows.GetChild(i).gameObject.SetActive(true);
        }
    }
    private void downClick(Transform go)
    {
        if (go.name.Equals("1"))
        {
            // Transform.Find returns null if shows has no child with that name, and SetActive
            // would then throw.
            shows.Find("i").gameObject.SetActive(false);
            shows.Find("w").gameObject.SetActive(false);
            // The page changes only on press; releasing the button does not restore it.
            GameManager.GetInstance().changeCurPage(9);
        }
        else if (go.name.Equals("2"))
        {
            shows.Find("n").gameObject.SetActive(false);
            GameManager.GetInstance().changeCurPage(8);
        }
        else if (go.name.Equals("3"))
        {
            shows.Find("v").gameObject.SetActive(false);
            GameManager.GetInstance().changeCurPage(7);
        }
        else if (go.name.Equals("4"))
        {
            // Buttons 1 and 4 both hide "w", so releasing either one shows "w" again, even while
            // the other is held.
            shows.Find("w").gameObject.SetActive(false);
            GameManager.GetInstance().changeCurPage(6);
        }
    }

    private void upClick(Transform go)
    {
        if (go.name.Equals("1"))
        {
            shows.Find("i").gameObject.SetActive(true);
            shows.Find("w").gameObject.SetActive(true);
        }
        else if (go.name.Equals("2"))
        {
            shows.Find("n").gameObject.SetActive(true);
        }
        else if (go.name.Equals("3"))
        {
            shows.Find("v").gameObject.SetActive(true);
        }
        else if (go.name.Equals("4"))
        {
            shows.Find("w").gameObject.SetActive(true);
        }
    }
}
