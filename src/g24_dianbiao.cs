/*
 * Runs a four-digit combination dial in which each button cycles its digit from 0 to 9 and back to
 * 0. After every press the entered number is compared with answer: shows[0] appears when it is too
 * low, shows[2] when it is too high, and shows[1] on a match, which also calls OtherCheck.
 */
using UnityEngine;
using UnityEngine.UI;

public class g24_dianbiao : baseGuizi
{
    public Transform[] btns;
    public Transform[] shows;
    int[] value;
    public int[] answer;
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);//i为数字所在位置
        }
    }
    private void OnEnable()
    {
        // Resets every digit and its label to 0. value is sized by answer but filled for each
        // button, so btns must not outnumber answer.
        base.OnEnable();
        value = new int[answer.Length];
        for (int i = 0; i < btns.Length; i++)
        {
            value[i] = 0;
            btns[i].GetComponent<Text>().text = "0";
        }
        for (int i = 0; i < shows.Length; i++)
        {
            shows[i].gameObject.SetActive(false);
        }
        shows[0].gameObject.SetActive(true);
    }
    void click(Transform go, params object[] obj)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        int index = (int)obj[0];
        if (value[index] == 9)
        {
            value[index] = 0;
            go.GetComponent<Text>().text = value[index] + "";
        }
        else
        {
            value[index]++;
            go.GetComponent<Text>().text = value[index] + "";
        }
        check();
    }
    void check()
    {
        // Digits are weighted as a decimal number, so answer {1,0,2,5} gives 1025 and value
        // {0,9,9,9} gives 999, which shows the too-low marker.
        int ansNum = answer[0] * 1000 + answer[1] * 100 + answer[2] * 10 + answer[3];
        int nowNum = value[0] * 1000 + value[1] * 100 + value[2] * 10 + value[3];
        if (nowNum < ansNum)
        {
            for (int i = 0; i < shows.Length; i++)
            {
                shows[i].gameObject.SetActive(false);
            }
            shows[0].gameObject.SetActive(true);
        }
        else if (nowNum > ansNum)
        {
            for (int i = 0; i < shows.Length; i++)
            {
                shows[i].gameObject.SetActive(false);
            }
            shows[2].gameObject.SetActive(true);
        }
        else if (nowNum == ansNum)
        {
            for (int i = 0; i < shows.Length; i++)
            {
                shows[i].gameObject.SetActive(false);
            }
            shows[1].gameObject.SetActive(true);
            OtherCheck();
        }
    }
}
