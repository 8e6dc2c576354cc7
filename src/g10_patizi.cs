/*
 * g10_patizi checks a sequence of hand and foot taps against answer, where hand counts as 1 and
 * foot as 2. Each right tap scrolls bg down one step of movey, and a wrong tap scrolls it back to
 * 847 and starts over. When every step is matched, both buttons hide and OtherCheck runs.
 */
using UnityEngine;
using DG.Tweening;

public class g10_patizi : baseGuizi
{
    public Transform bg;
    public Transform hand;
    public Transform foot;
    public int[] answer;
    int[] value;
    public float movey = 234.5f;
    public float time = 0.5f;
    private int count = 0;

    private void Start()
    {
        // value has one slot per step of answer, filled as the taps come in.
        value = new int[answer.Length];
        for (int i = 0; i < value.Length; i++)
        {
            value[i] = 0;
        }
        NewEventInterface.AddOnEvent(hand, click);
        NewEventInterface.AddOnEvent(foot, click);
    }

    private void OnEnable()
    {
        base.OnEnable();
        // Opening the panel again always starts from the top, at step 0.
        bg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 847);
        count = 0;
    }

    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        // Any tapped object not named "hand" counts as a foot tap.
        if (go.name.Equals("hand")) { value[count] = 1; }
        else value[count] = 2;
        if (value[count] == answer[count])
        {
            // The step is counted from the start position, so a press during a scroll still lands
            // on its own step.
            float bgY = 847 - movey * count;
            // With answer {1, 2} and movey 234.5, hand moves bg to 612.5, then foot moves it to
            // 378 and count reaches 2.
            bg.DOLocalMoveY(bgY - movey, time);
            count++;
        }
        else
        {
            bg.DOLocalMoveY(847, time);
            count = 0;
        }
        check();
    }

    void check()
    {
        // count rises only on right taps, so it reaches answer.Length only after the whole
        // sequence is matched without a miss.
        if (count == answer.Length)
        {
            hand.gameObject.SetActive(false);
            foot.gameObject.SetActive(false);
            OtherCheck();
        }

    }



}
