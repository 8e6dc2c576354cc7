/*
 * Runs a four-dial combination lock. Tapping a selector marks it. Each tap on the pointer zhizhen
 * steps the marked selector's value from 1 up to 12 and back to 1, turns the pointer 30 degrees
 * per step and shows the number. When all four values equal answer and GetCanOp allows it,
 * OtherCheck runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g3_mimaxiang : baseGuizi {

    public Transform[] sele;
    public Transform zhizhen;
    public int[] answer;
    /// <summary>
    /// Holds four values. Each starts at 0, shown as empty text, until it is first stepped.
    /// </summary>
    int[] value = new int[4];

    private void Start()
    {
        for (int i = 0; i < sele.Length; i++)
        {
            value[i] = 0;
            NewEventInterface.AddOnEvent(sele[i], seleClick);
        }
        NewEventInterface.AddOnEvent(zhizhen, click);
    }

    new void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < sele.Length; i++)
        {
            sele[i].GetChild(0).gameObject.SetActive(false);
            sele[i].GetChild(1).GetComponent<Text>().text = "";
            value[i] = 0;
        }
        zhizhen.localRotation = Quaternion.Euler(0, 0, 0);
    }

    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < sele.Length; i++)
        {
            if (sele[i].GetChild(0).gameObject.activeSelf)
            {
                // 12 wraps to 1. At 12 the pointer tweens to 0 rather than -360, which is the same
                // angle.
                if (value[i] == 12)
                {
                    value[i] = 1;
                }
                else
                {
                    value[i]++;
                }
                if (value[i] == 12)
                {
                    go.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
                }
                else
                {
                    go.DOLocalRotate(new Vector3(0, 0, -30 * value[i]), 0.5f);
                }
                sele[i].GetChild(1).GetComponent<Text>().text = value[i].ToString();
                check();
                break;
            }
        }
    }

    void seleClick(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < sele.Length; i++)
        {
            sele[i].GetChild(0).gameObject.SetActive(false);
        }
        go.GetChild(0).gameObject.SetActive(true);
        // Selector names must parse as 1-based indices; for example, a selector named 3 aims the
        // pointer at value[2].
        zhizhen.DOLocalRotate(new Vector3(0, 0, -30 * value[int.Parse(go.name) - 1]), 0.5f);
    }

    void check()
    {
        // All four values are compared, so answer needs at least four entries.
        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] != answer[i])
            {
                return;
            }
        }

        if (GetCanOp())
            OtherCheck();
    }
}
