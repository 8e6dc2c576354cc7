/*
 * Moves item around a 7 by 7 grid with buttons named w, e, n and s, turning it to face each move.
 * answer lists the cells to reach in order as "x,y" strings, and destination marks the current
 * one; reaching the last cell calls OtherCheck. OnEnable puts item at column 5, row 0 and the
 * marker at answer[0].
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g29_leida : baseGuizi {

    public Transform[] btns;
    public Transform item;
    public Transform destination;
    public float x;
    public float y;
    [Tooltip("需到达的点的坐标，从零标示，逗号分隔")]
    public string[] answer;
    int nowX;
    int nowY;
    int count;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
	}

    private void OnEnable()
    {
        nowX = 5;
        nowY = 0;
        count = 0;
        // Converts a cell to a local position as -211 + column*x and 88 + row*y. For example,
        // column 5 with x = 50 gives -211 + 250 = 39.
        item.GetComponent<RectTransform>().localPosition = new Vector3(-211 + nowX * x, 88 + nowY * y);
        string[] temp = answer[0].Split(',');
        int dx = int.Parse(temp[0]);
        int dy = int.Parse(temp[1]);
        destination.GetComponent<RectTransform>().localPosition = new Vector3(-211 + dx * x, 88 + dy * y);

    }

    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name.Equals("w"))
        {
            // Columns and rows stay within 0 to 6. A press at an edge does not move item but still
            // runs check.
            if (nowX != 0)
            {
                nowX--;
                item.DOLocalRotate(new Vector3(0, 0, 90), 0.5f);
                item.DOLocalMoveX(-211 + nowX * x, 0.5f);
            }
        }
        else if (go.name.Equals("e"))
        {
            if (nowX != 6)
            {
                nowX ++;
                item.DOLocalRotate(new Vector3(0, 0, -90), 0.5f);
                item.DOLocalMoveX(-211 + nowX * x, 0.5f);
            }
        }
        else if (go.name.Equals("n"))
        {
            if (nowY != 6)
            {
                nowY ++;
                item.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
                item.DOLocalMoveY(88 + nowY * y, 0.5f);
            }
        }
        else if (go.name.Equals("s"))
        {
            if (nowY != 0)
            {
                nowY --;
                item.DOLocalRotate(new Vector3(0, 0, 180), 0.5f);
                item.DOLocalMoveY(88 + nowY * y, 0.5f);
            }
        }
        
        check();
    }

    void check()
    {
        // Once the last point is reached, moves check nothing more.
        if (count == answer.Length)
            return;
        string[] temp = answer[count].Split(',');
        int dx = int.Parse(temp[0]);
        int dy = int.Parse(temp[1]);

        // Only the current target counts, so passing over a later point early does not advance
        // count.
        if (nowX == dx && nowY == dy)
        {
            count++;
        }

        if (count == answer.Length)
        {
            OtherCheck();
        }

        else
        {
            // Points the marker at the current target, which is unchanged when this move reached
            // nothing.
            string[] coor = answer[count].Split(',');
            int nx = int.Parse(coor[0]);
            int ny = int.Parse(coor[1]);
            destination.GetComponent<RectTransform>().localPosition = new Vector3(-211 + nx * x, 88 + ny * y);
        }
    }
}
