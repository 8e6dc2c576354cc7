/*
 * A puzzle of stopping four reels. While a reel's control flag is set, every digit in that column
 * goes up by one each time seconds, wrapping 9 to 0. Each press of btn stops the next reel in
 * order and copies its middle digit into value. After four presses, check requires every captured
 * digit to be "7"; otherwise it restarts all reels and clears the captures. Update also colours
 * every "7" red on each frame. OnEnable restores the starting digits and starts all four reels.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class g16_pojieji : baseGuizi {

    public Transform[] shows;
    public Transform[] value;
    public Transform btn;
    public float time;
    /// <summary>
    /// Each reel has its own timer. It is held at 0 while the reel is stopped, so a restarted reel
    /// waits a full interval before its first step.
    /// </summary>
    private float[] timeCon = new float[4];
    private int count;
    private bool[] control = new bool[4];

    private void Start()
    {
        NewEventInterface.AddOnEvent(btn, click);
    }

    private void Update()
    {
        for (int i = 0; i < shows.Length; i++)
        {
            for (int j = 0; j < shows[i].childCount; j++)
            {
                // Colouring covers every child of every reel on each frame, stopped reels
                // included.
                if (shows[i].GetChild(j).GetComponent<Text>().text.Equals("7"))
                {
                    shows[i].GetChild(j).GetComponent<Text>().color = new Color(1, 0, 0);
                }
                else
                {
                    shows[i].GetChild(j).GetComponent<Text>().color = new Color(1, 1, 1);
                }
            }
        }
        for (int i = 0; i < control.Length; i++)
        {
            if (control[i])
            {
                timeCon[i] += Time.deltaTime;
                // At most one step happens per frame, however large deltaTime is. For example,
                // reel 1 starts at 4 5 6 7 8, so its middle reads 7 after one step. Reel 0 needs
                // seven steps, reel 2 four and reel 3 eight.
                if (timeCon[i] >= time)
                {
                    timeCon[i] = 0;
                    for (int j = 0; j < shows[i].childCount; j++)
                    {
                        // int.Parse needs every child's text to be a single digit, which OnEnable
                        // ensures.
                        int a = int.Parse(shows[i].GetChild(j).GetComponent<Text>().text);
                        if (a != 9)
                        {
                            shows[i].GetChild(j).GetComponent<Text>().text = (a + 1)+"";
                        }
                        else
                        {
                            shows[i].GetChild(j).GetComponent<Text>().text = "0";
                        }
                    }
                }
            }
            else
            {
                timeCon[i] = 0;
            }
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        // The five digits of each reel run in order, so child 2 is the middle value that click
        // captures.
        shows[0].GetChild(0).GetComponent<Text>().text = "8";
        shows[0].GetChild(1).GetComponent<Text>().text = "9";
        shows[0].GetChild(2).GetComponent<Text>().text = "0";
        shows[0].GetChild(3).GetComponent<Text>().text = "1";
        shows[0].GetChild(4).GetComponent<Text>().text = "2";

        shows[1].GetChild(0).GetComponent<Text>().text = "4";
        shows[1].GetChild(1).GetComponent<Text>().text = "5";
        shows[1].GetChild(2).GetComponent<Text>().text = "6";
        shows[1].GetChild(3).GetComponent<Text>().text = "7";
        shows[1].GetChild(4).GetComponent<Text>().text = "8";

        shows[2].GetChild(0).GetComponent<Text>().text = "1";
        shows[2].GetChild(1).GetComponent<Text>().text = "2";
        shows[2].GetChild(2).GetComponent<Text>().text = "3";
        shows[2].GetChild(3).GetComponent<Text>().text = "4";
        shows[2].GetChild(4).GetComponent<Text>().text = "5";

        shows[3].GetChild(0).GetComponent<Text>().text = "7";
        shows[3].GetChild(1).GetComponent<Text>().text = "8";
        shows[3].GetChild(2).GetComponent<Text>().text = "9";
        shows[3].GetChild(3).GetComponent<Text>().text = "0";
        shows[3].GetChild(4).GetComponent<Text>().text = "1";

        for (int i = 0; i < control.Length; i++)
        {
            count = 0;
            control[i] = true;
            value[i].GetComponent<Text>().text = "";
        }
    }
    private void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // After four presses check either resets count or calls OtherCheck; presses after
        // OtherCheck are ignored.
        if (count == 4)
            return;
        control[count] = false;
        // The middle digit is read at the moment of the press, after the reel's flag is cleared,
        // so it cannot step again.
        value[count].GetComponent<Text>().text = shows[count].GetChild(2).GetComponent<Text>().text;
        count++;
        check();
    }

    private void check()
    {
        if(count == 4)
        {
            for (int i = 0; i < value.Length; i++)
            {
                // One captured digit other than "7" resets all four reels and the count.
                if (value[i].GetComponent<Text>().text.Equals("7"))
                {
                    continue;
                }
                else
                {
                    for (int j = 0; j < control.Length; j++)
                    {
                        control[j] = true;
                        value[j].GetComponent<Text>().text = "";
                    }
                    count = 0;
                    return;
                }
            }
            OtherCheck();
        }
    }
}
