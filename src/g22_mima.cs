/*
 * Runs a multi-dial code lock. Each button cycles through its children on every click, and value
 * records the position of the button whose name is "1", "2" and so on. check compares value with
 * answer after every click and calls OtherCheck when all match and GetCanOp allows it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class g22_mima : baseGuizi
{
    public Transform[] btns;
    public int[] answer;
    int[] value;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            // Clicks on transparent parts of a button's image (alpha below 0.5) are ignored.
            btns[i].GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
            NewEventInterface.AddOnEvent(btns[i], click);
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        // Rebuilt on every enable, one slot per answer entry, all at 0 meaning nothing lit.
        value = new int[answer.Length];
        for (int i = 0; i < value.Length; i++)
        {
            value[i] = 0;
        }
        for (int i = 0; i < btns.Length; i++)
        {
            for (int j = 0; j < btns[i].childCount; j++)
            {
                btns[i].GetChild(j).gameObject.SetActive(false);
            }
        }
    }
    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Position is the lit child's index plus one, with 0 for none; with three children, clicks
        // give 1, 2, 3, then 0 again.
        for (int i = go.childCount - 1; i >= 0; i--)
        {
            if (go.GetChild(i).gameObject.activeSelf)
            {
                if (i != go.childCount - 1)
                {
                    go.GetChild(i).gameObject.SetActive(false);
                    go.GetChild(i + 1).gameObject.SetActive(true);
                    value[int.Parse(go.name) - 1] = i + 2;
                }
                else
                {
                    for (int j = go.childCount - 1; j >= 0; j--)
                    {
                        go.GetChild(j).gameObject.SetActive(false);
                    }
                    value[int.Parse(go.name) - 1] = 0;
                }
                check();
                return;
            }
        }
        // No lit child was found, so the cycle starts at the first child.
        value[int.Parse(go.name) - 1] = 1;
        go.GetChild(0).gameObject.SetActive(true);
        check();
    }
    void check()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            if (answer[i] != value[i])
            {
                return;
            }
        }
        if (GetCanOp())
        {
            OtherCheck();
        }
    }
}
