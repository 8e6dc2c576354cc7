/*
 * Runs a light-switch puzzle: each button toggles between a transparent and an opaque image, and
 * value mirrors that on/off state. Once every entry equals answer and GetCanOp allows it,
 * OtherCheck is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class g25_dianliang : baseGuizi
{
    public Transform[] btns;
    public bool[] answer;
    bool []value;
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click,i);//i为按钮index
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        value = new bool[answer.Length];
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            value[i] = false;
        }
    }
    void click(Transform go, params object[] obj)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        int index = (int)obj[0];
        // The on/off state is read from the image alpha, not from value, so the OnEnable reset to
        // alpha 0 is what switches a button off.
        if(go.GetComponent<Image>().color.a == 0)
        {
            go.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            value[index] = true;
        }
        else
        {
            go.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            value[index] = false;
        }
        check();
    }
    void check()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            if (value[i] != answer[i])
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
