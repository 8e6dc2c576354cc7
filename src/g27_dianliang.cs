/*
 * Runs a toggle grid: btns holds rows named by integers, each row holds cells named by integers,
 * and each cell's first child is its lit marker. A click toggles that cell and whichever of its
 * four orthogonal neighbours exist, found by name. When every marker is active, completion goes
 * through OtherCheck. OnEnable clears all markers, so each opening starts with every cell dark.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g27_dianliang : baseGuizi {
    public Transform btns;
    void Start () {
        
        for (int i = 0; i < btns.childCount; i++)
        {
            for (int j = 0; j < btns.GetChild(i).childCount; j++)
            {
                NewEventInterface.AddOnEvent(btns.GetChild(i).GetChild(j), click);
            }
        }

    }

    new void OnEnable()
    {
        base.OnEnable();

        for (int i = 0; i < btns.childCount; i++)
        {
            for (int j = 0; j < btns.GetChild(i).childCount; j++)
            {
                btns.GetChild(i).GetChild(j).GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    void click(Transform go)
    {
        // Clicks do nothing until SQLManager.GetOverGuiZi returns at least 1 for the current
        // level, this scene and 4.
        if (SQLManager.GetInstance().GetOverGuiZi(GameManager.cur_level, sceneInGame, 4) < 1)
        {
            return;
        }

        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        change(go);
        // Neighbours are found by name arithmetic, so row and cell names must parse as integers.
        // For example, cell 2 in row 3 also toggles cell 2 in rows 4 and 2 and cells 3 and 1 in
        // row 3. A name that is missing gives null from Find and is skipped.
        if (btns.Find((int.Parse(go.parent.name) + 1).ToString()) != null)
        {
            if (btns.Find((int.Parse(go.parent.name) + 1).ToString()).Find(go.name) != null)
            {
                change(btns.Find((int.Parse(go.parent.name) + 1).ToString()).Find(go.name));
            }
        }

        if (btns.Find((int.Parse(go.parent.name) - 1).ToString()) != null)
        {
            if (btns.Find((int.Parse(go.parent.name) - 1).ToString()).Find(go.name) != null)
            {
                change(btns.Find((int.Parse(go.parent.name) - 1).ToString()).Find(go.name));
            }
        }

        if (go.parent.Find((int.Parse(go.name) + 1).ToString()) != null)
        {
            change(go.parent.Find((int.Parse(go.name) + 1).ToString()));
        }

        if (go.parent.Find((int.Parse(go.name) - 1).ToString()) != null)
        {
            change(go.parent.Find((int.Parse(go.name) - 1).ToString()));
        }

        check();
        
    }

    void change(Transform tr)
    {
        if (tr.GetChild(0).gameObject.activeSelf)
        {
            tr.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            tr.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns at the first dark cell, so OtherCheck runs only when the whole grid is lit.
    /// </summary>
    void check()
    {
        for (int i = 0; i < btns.childCount; i++)
        {
            for (int j = 0; j < btns.GetChild(i).childCount; j++)
            {
                if (!btns.GetChild(i).GetChild(j).GetChild(0).gameObject.activeSelf)
                {
                    return;
                }
            }
        }
        OtherCheck();
    }

}
