/*
 * Moves two linked pieces along a track of fixed steps. Each press shifts one piece a step and
 * turns it a quarter turn, while the other piece is shoved to the far end of its track in the same
 * direction without turning. pos1 ranges over 1 to 5 and pos2 over 1 to 6, and rot values cycle
 * from 0 to 3, drawn as rot*-90 degrees about z. Buttons under a parent named "1" drive items[0]
 * and all other buttons drive items[1]. check reports success when pos1 is 5, pos2 is 6, rot1 is 1
 * and rot2 is 0.
 */
using DG.Tweening;
using UnityEngine;

public class g25_fangkuai : baseGuizi
{
    public Transform[] items;
    public Transform[] btns;
    public int moveNum;
    int pos1;
    int pos2;
    int rot1;
    int rot2;
    /// <summary>
    /// Blocks input while tweens run. Every move reads the current localPosition.x as its base, so
    /// a press during a 0.5 s tween would start from a mid-animation position.
    /// </summary>
    bool control = false;
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        // Both pieces restart at step 3. Step p lies at x = -225.5 + (p-1)*moveNum, which is why
        // the start x adds moveNum*2.
        pos1 = 3;
        pos2 = 3;
        rot1 = 0;
        rot2 = 3;
        items[0].GetComponent<RectTransform>().localPosition = new Vector3(-225.5f+moveNum*2, 296);
        items[1].GetComponent<RectTransform>().localPosition = new Vector3(-225.5f+moveNum*2, 138);
        items[0].localRotation = Quaternion.Euler(0, 0, rot1 * (-90));
        items[1].localRotation = Quaternion.Euler(0, 0, rot2 * (-90));
    }
    void click(Transform go)
    {
        if (control) return;
        control = true;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Sequence s = DOTween.Sequence();
        s.AppendInterval(0.5f);
        // The lock lifts after 0.5 s, the same length as the move and rotate tweens.
        s.AppendCallback(delegate { control = false; });
        if (go.parent.name.Equals("1"))
        {
            if (go.name.Equals("left"))
            {
                if (pos1 != 1)
                {
                    float tempmove = items[0].localPosition.x;
                    items[0].DOLocalMoveX(tempmove - moveNum, 0.5f);
                    pos1 -= 1;

                    // Stepping left turns the piece back a quarter turn, wrapping from 0 to 3;
                    // stepping right turns it forward, wrapping from 3 to 0.
                    if (rot1 == 0)
                    {
                        rot1 = 3;
                        items[0].DOLocalRotate(new Vector3(0, 0, rot1 * (-90)), 0.5f);
                    }
                    else
                    {
                        rot1 -= 1;
                        items[0].DOLocalRotate(new Vector3(0, 0, rot1 * (-90)), 0.5f);
                    }
                }
                if (pos2 != 1)
                {
                    float tempmove = items[1].localPosition.x;
                    // The other piece is pushed to step 1 in a single tween covering pos2-1 steps.
                    // For example, from step 4 it moves 3*moveNum left.
                    items[1].DOLocalMoveX(tempmove - moveNum * (pos2 - 1), 0.5f);
                    pos2 = 1;
                }
            }
            else
            {
                if (pos1 != 5)
                {
                    float tempmove = items[0].localPosition.x;
                    items[0].DOLocalMoveX(tempmove + moveNum, 0.5f);
                    pos1 += 1;
                    if (rot1 == 3)
                    {
                        rot1 = 0;
                        items[0].DOLocalRotate(new Vector3(0, 0, rot1 * (-90)), 0.5f);
                    }
                    else
                    {
                        rot1 += 1;
                        items[0].DOLocalRotate(new Vector3(0, 0, rot1 * (-90)), 0.5f);
                    }
                }
                if (pos2 != 6)
                {
                    float tempmove = items[1].localPosition.x;
                    items[1].DOLocalMoveX(tempmove + moveNum * (6 - pos2), 0.5f);
                    pos2 = 6;
                }
            }
        }
        else
        {
            if (go.name.Equals("left"))
            {
                if (pos2 != 1)
                {
                    float tempmove = items[1].localPosition.x;
                    items[1].DOLocalMoveX(tempmove - moveNum, 0.5f);
                    pos2 -= 1;
                    if (rot2 == 0)
                    {
                        rot2 = 3;
                        items[1].DOLocalRotate(new Vector3(0, 0, rot2 * (-90)), 0.5f);
                    }
                    else
                    {
                        rot2 -= 1;
                        items[1].DOLocalRotate(new Vector3(0, 0, rot2 * (-90)), 0.5f);
                    }
                }
                if (pos1 != 1)
                {
                    float tempmove = items[0].localPosition.x;
                    items[0].DOLocalMoveX(tempmove - moveNum * (pos1 - 1), 0.5f);
                    pos1 = 1;
                }
            }
            else
            {
                if (pos2 != 6)
                {
                    float tempmove = items[1].localPosition.x;
                    items[1].DOLocalMoveX(tempmove + moveNum, 0.5f);
                    pos2 += 1;
                    if (rot2 == 3)
                    {
                        rot2 = 0;
                        items[1].DOLocalRotate(new Vector3(0, 0, rot2 * (-90)), 0.5f);
                    }
                    else
                    {
                        rot2 += 1;
                        items[1].DOLocalRotate(new Vector3(0, 0, rot2 * (-90)), 0.5f);
                    }
                }
                if (pos1 != 5)
                {
                    float tempmove = items[0].localPosition.x;
                    items[0].DOLocalMoveX(tempmove + moveNum * (5 - pos1), 0.5f);
                    pos1 = 5;
                }
            }
        }
        // Example: from the start, pressing right on items[0] twice gives pos1 5, rot1 2 and pos2
        // 6. That is not yet solved, because rot1 must be 1.
        check();
    }
    void check()
    {
        if (pos1 == 5 && pos2 == 6 && rot1 == 1 && rot2 == 0)
        {
            Debug.Log(true);
            OtherCheck();
        }
    }
}
