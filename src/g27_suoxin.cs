/*
 * Runs a sequence lock. Each button moves tiesi to that button's height in y, and after the move
 * the press is compared with the next expected value in answer, using the 1-based button index. A
 * match lights the button and advances; a mismatch clears every light and restarts; finishing the
 * whole sequence calls OtherCheck.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g27_suoxin : baseGuizi {

    public Transform[] btns;
    public Transform tiesi;
    public float[] y;
    public int[] answer;
    private int count;
    /// <summary>
    /// Blocks clicks during the 0.5 s move, so presses are judged one at a time.
    /// </summary>
    private bool control = true;
    void Start () {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
    }

    new void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].GetChild(0).gameObject.SetActive(false);
        }
        count = 0;
        // The reset keeps the x value and puts tiesi at y[2], so y needs at least three entries.
        tiesi.GetComponent<RectTransform>().anchoredPosition = new Vector2(tiesi.GetComponent<RectTransform>().anchoredPosition.x, y[2]);
    }

    void click(Transform go, object[] obj)
    {
        if (!control)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        control = false;
        int root = (int)obj[0];
        Sequence sq = DOTween.Sequence();
        sq.Append(tiesi.DOLocalMoveY(y[root], 0.5f)).AppendCallback(()=> {
            if (root+1 == answer[count])
            {
                go.GetChild(0).gameObject.SetActive(true);
                count++;
                if (count == answer.Length)
                {
                    OtherCheck();
                }
            }
            else
            {
                for (int i = 0; i < btns.Length; i++)
                {
                    btns[i].GetChild(0).gameObject.SetActive(false);
                    count = 0;
                }
            }
            control = true;
        });
    }
}
