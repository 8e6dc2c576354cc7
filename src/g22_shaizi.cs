/*
 * Steps through the children of show with left and right buttons, keeping at most one child
 * active. Right moves forward and, past the last child, turns all off; pressing again from none
 * lights the first. Left does the reverse. The first three clicks of either button also move
 * GameManager to pages 3, 4 and 5.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class g22_shaizi : baseGuizi
{
    public Transform show;
    public Transform left;
    public Transform right;
    /// <summary>
    /// Counts all clicks and is never reset, so the page changes happen only on the first three
    /// clicks of the object's life.
    /// </summary>
    int count;
    // Use this for initialization
    void Start()
    {
        NewEventInterface.AddOnEvent(left, click);
        NewEventInterface.AddOnEvent(right, click);
    }
    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        count++;
        if (count == 1)
        {
            GameManager.GetInstance().changeCurPage(3);
        }
        else if (count == 2)
        {
            GameManager.GetInstance().changeCurPage(4);
        }
        else if (count == 3)
        {
            GameManager.GetInstance().changeCurPage(5);
        }
        // Finds the active child; the return after moving means later children are not checked.
        for (int i = 0; i < show.childCount; i++)
        {
            if (show.GetChild(i).gameObject.activeSelf)
            {
                if (go == right)
                {
                    if (i != show.childCount - 1)
                    {
                        show.GetChild(i).gameObject.SetActive(false);
                        show.GetChild(i + 1).gameObject.SetActive(true);
                    }
                    else
                    {
                        for (int j = 0; j < show.childCount; j++)
                        {
                            show.GetChild(j).gameObject.SetActive(false);
                        }

                    }
                }
                else
                {
                    if (i != 0)
                    {
                        show.GetChild(i).gameObject.SetActive(false);
                        show.GetChild(i - 1).gameObject.SetActive(true);
                    }
                    else
                    {
                        for (int j = 0; j < show.childCount; j++)
                        {
                            show.GetChild(j).gameObject.SetActive(false);
                        }
                    }
                }
                return;
            }
        }
        // Nothing was active, so right enters at the first child and left at the last.
        if (go == right)
        {
            show.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            show.GetChild(show.childCount - 1).gameObject.SetActive(true);
        }
    }
}
