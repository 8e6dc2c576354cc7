/*
 * Runs a sliding-tile puzzle with one empty slot, whose name is held in nowNone. The clicked
 * slot's tile moves into the empty slot, that slot becomes the empty one, and after the 0.5 s move
 * check passes when slots 1 onward each hold a tile with the slot's own name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g28_huakuai : baseGuizi {

    /// <summary>
    /// Lists, for each slot index, the slot names it borders. Index 0 has "23", so its tile moves
    /// only when slot 2 or 3 is empty. Contains is a substring test, which works because the names
    /// are single digits.
    /// </summary>
    string[] root = { "23", "1345", "1245", "2356", "2346", "45" };
    public Transform[] btns;
    string nowNone = "1";
    private bool control = true;

    void Start () {
        for (int i = 0; i < btns.Length;i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
    }

    void click(Transform go, object[] obj)
    {
        int i = (int)obj[0];
        if (go.childCount == 0 || !root[i].Contains(nowNone) || !control)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        control = false;
        for (int j = 0; j < btns.Length; j++)
        {
            if (btns[j].name.Equals(nowNone) && go.childCount > 0)
            {
                Transform tr = go.GetChild(0);
                Sequence sq = DOTween.Sequence();
                tr.SetParent(btns[j]);
                nowNone = go.name;
                sq.Append(tr.DOMove(btns[j].position, 0.5f)).AppendCallback(()=>
                {
                    control = true;
                    check();
                });
            }
        }
    }

    void check()
    {
        for (int i = 1; i < btns.Length; i++)
        {
            if (btns[i].childCount == 0 || !btns[i].GetChild(0).name.Equals(btns[i].name))
            {
                return;
            }
        }

        OtherCheck();
    }
}
