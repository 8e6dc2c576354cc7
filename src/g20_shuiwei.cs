/*
 * Runs a left/right sequence lock drawn as a stack of level images under shows. Each press is
 * compared with answer[count], where 1 means right and 2 means left. A correct press cross-fades
 * the shown level to the next one, and the fourth correct press fades the last one out and then
 * calls OtherCheck. A wrong press fades the current level out, brings the first back and resets
 * count to zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class g20_shuiwei : baseGuizi
{
    public Transform right;
    public Transform left;
    public Transform shows;
    /// <summary>
    /// Expected presses in order: 1 is a right press, 2 a left press.
    /// </summary>
    public int[] answer;
    int[] value;
    /// <summary>
    /// Number of correct presses so far; the level currently shown is the child named count + 1.
    /// </summary>
    int count;
    // Use this for initialization
    void Start()
    {
        NewEventInterface.AddOnEvent(right, rightClick);
        NewEventInterface.AddOnEvent(left, leftClick);
    }
    private void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < shows.childCount; i++)
        {
            // A level's Image sits on the element itself when it has no children, otherwise on its
            // first child; every fade below uses the same rule.
            if (shows.GetChild(i).childCount == 0)
            {
                shows.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                shows.GetChild(i).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }
        // The first level starts fully visible and all others transparent.
        shows.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        count = 0;
    }

    void rightClick(Transform go)
    {
        // Once all four presses are in, further presses are ignored.
        if (count == answer.Length)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Sequence sequence = DOTween.Sequence();
        // A right press is correct only when the expected entry is 1.
        if (answer[count] == 1)
        {
            count++;
            // For the first three correct presses, the level named count fades out (it was count +
            // 1 before the increment) and then the next one fades in, 0.5 s each in sequence.
            // Example: count 0 to 1 fades "1" out, then "2" in.
            if (count != 4)
            {
                if (shows.Find(count.ToString()).childCount == 0)
                {
                    sequence.Append(shows.Find(count.ToString()).GetComponent<Image>().DOFade(0, 0.5f));
                    if (shows.Find((count + 1).ToString()).childCount == 0)
                    {
                        sequence.Append(shows.Find((count + 1).ToString()).GetComponent<Image>().DOFade(1, 0.5f));
                    }
                    else
                    {
                        sequence.Append(shows.Find((count + 1).ToString()).GetChild(0).GetComponent<Image>().DOFade(1, 0.5f));
                    }
                }
                else
                {
                    sequence.Append(shows.Find(count.ToString()).GetChild(0).GetComponent<Image>().DOFade(0, 0.5f));
                    if (shows.Find((count + 1).ToString()).childCount == 0)
                    {
                        sequence.Append(shows.Find((count + 1).ToString()).GetComponent<Image>().DOFade(1, 0.5f));
                    }
                    else
                    {
                        sequence.Append(shows.Find((count + 1).ToString()).GetChild(0).GetComponent<Image>().DOFade(1, 0.5f));
                    }
                }
            }
            else
            {
                // On the fourth correct press the last level fades out, and OtherCheck runs from
                // the callback only after that fade finishes.
                if (shows.Find(count.ToString()).childCount == 0)
                {
                    sequence.Append(shows.Find(count.ToString()).GetComponent<Image>().DOFade(0, 0.5f));
                }
                else
                {
                    sequence.Append(shows.Find(count.ToString()).GetChild(0).GetComponent<Image>().DOFade(0, 0.5f));
                }
                sequence.AppendCallback(() =>
                {
                    OtherCheck();
                });
            }
        }
        else
        {
            // count has not advanced, so count + 1 names the level now shown; it fades out and the
            // first level fades back in.
            if (shows.Find((count + 1).ToString()).childCount == 0)
            {
                sequence.Append(shows.Find((count + 1).ToString()).GetComponent<Image>().DOFade(0, 0.5f));
            }
            else
            {
                sequence.Append(shows.Find((count + 1).ToString()).GetChild(0).GetComponent<Image>().DOFade(0, 0.5f));
            }
            sequence.Append(shows.GetChild(0).GetComponent<Image>().DOFade(1, 0.5f));
            // Reset happens at once, so the next press is checked against answer[0] even while the
            // fades are still running.
            count = 0;
        }
    }

    /// <summary>
    /// Same as rightClick, except a left press is correct when the expected entry is 2.
    /// </summary>
    void leftClick(Transform go)
    {
        // Once all four presses are in, further presses are ignored.
        if (count == answer.Length)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Sequence sequence = DOTween.Sequence();
        if (answer[count] == 2)
        {
            count++;
            // Same cross-fade as rightClick: fade out the level named count, then fade in count +
            // 1.
            if (count != 4)
            {
                if (shows.Find(count.ToString()).childCount == 0)
                {
                    sequence.Append(shows.Find(count.ToString()).GetComponent<Image>().DOFade(0, 0.5f));
                    if (shows.Find((count + 1).ToString()).childCount == 0)
                    {
                        sequence.Append(shows.Find((count + 1).ToString()).GetComponent<Image>().DOFade(1, 0.5f));
                    }
                    else
                    {
                        sequence.Append(shows.Find((count + 1).ToString()).GetChild(0).GetComponent<Image>().DOFade(1, 0.5f));
                    }
                }
                else
                {
                    sequence.Append(shows.Find(count.ToString()).GetChild(0).GetComponent<Image>().DOFade(0, 0.5f));
                    if (shows.Find((count + 1).ToString()).childCount == 0)
                    {
                        sequence.Append(shows.Find((count + 1).ToString()).GetComponent<Image>().DOFade(1, 0.5f));
                    }
                    else
                    {
                        sequence.Append(shows.Find((count + 1).ToString()).GetChild(0).GetComponent<Image>().DOFade(1, 0.5f));
                    }
                }
            }
            else
            {
                if (shows.Find(count.ToString()).childCount == 0)
                {
                    sequence.Append(shows.Find(count.ToString()).GetComponent<Image>().DOFade(0, 0.5f));
                }
                else
                {
                    sequence.Append(shows.Find(count.ToString()).GetChild(0).GetComponent<Image>().DOFade(0, 0.5f));
                }
                sequence.AppendCallback(() =>
                {
                    OtherCheck();
                });
            }
        }
        else
        {
            // Wrong left press: fade out the shown level, restore the first one and restart from
            // answer[0].
            if (shows.Find((count + 1).ToString()).childCount == 0)
            {
                sequence.Append(shows.Find((count + 1).ToString()).GetComponent<Image>().DOFade(0, 0.5f));
            }
            else
            {
                sequence.Append(shows.Find((count + 1).ToString()).GetChild(0).GetComponent<Image>().DOFade(0, 0.5f));
            }
            sequence.Append(shows.GetChild(0).GetComponent<Image>().DOFade(1, 0.5f));
            count = 0;
        }
    }
}
