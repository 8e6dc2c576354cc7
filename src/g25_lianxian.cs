/*
 * Runs a path-drawing puzzle on a board stored as shows, then rows, then cells, then one marker
 * per colour. Rows and cells are named by their 1-based number and markers by their colour number.
 * Picking a colour in choose erases that colour's drawn markers and puts a cursor on the picker's
 * own row and column. Each arrow press then extends the path into the neighbouring cell if that
 * cell exists and holds no marker. value records the colour in each cell at index (row-1)*5 +
 * (column-1), and check compares it with answer after every arrow press.
 */
using UnityEngine;
using UnityEngine.UI;

public class g25_lianxian : baseGuizi
{
    public Transform[] choose;
    public Transform[] btns;
    public Transform shows;

    /// <summary>
    /// Holds the cursor state: the chosen colour and the current column and row names. nowColor
    /// stays null until a colour is picked.
    /// </summary>
    string nowColor;
    string nowX;
    string nowY;
    [Header("填入颜色数字，0跳过")]
    public int []answer;
    /// <summary>
    /// value[i] must equal answer[i] for every i, so a cell whose answer is 0 must stay unmarked.
    /// </summary>
    int[] value;
    void Start()
    {
        for (int i = 0; i < choose.Length; i++)
        {
            NewEventInterface.AddOnEvent(choose[i], chooseClick);
        }
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        value = new int[answer.Length];
        for (int i = 0; i < choose.Length; i++)
        {
            choose[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        for (int i = 0; i < shows.childCount; i++)
        {
            for (int j = 0; j < shows.GetChild(i).childCount; j++)
            {
                for (int k = 0; k < shows.GetChild(i).GetChild(j).childCount; k++)
                {
                    shows.GetChild(i).GetChild(j).GetChild(k).gameObject.SetActive(false);
                }
            }
        }
        for (int i = 0; i < value.Length; i++)
        {
            value[i] = 0;
        }
    }
    void chooseClick(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < choose.Length; i++)
        {
            choose[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        for (int i = 0; i < shows.childCount; i++)
        {
            for (int j = 0; j < shows.GetChild(i).childCount; j++)
            {
                for (int k = 0; k < shows.GetChild(i).GetChild(j).childCount; k++)
                {
                    Transform nowbk = shows.GetChild(i).GetChild(j).GetChild(k);
                    if (nowbk.gameObject.activeSelf)
                    {
                        if (nowbk.name.Equals(go.name))
                        {
                            nowbk.gameObject.SetActive(false);
                            // Clearing a marker also zeroes its entry; for example, a marker in
                            // row 2, column 3 resets value[7].
                            value[(int.Parse(nowbk.parent.parent.name) - 1) * 5 + int.Parse(nowbk.parent.name) - 1] = 0;
                        }
                    }
                }
            }
        }
        go.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        nowColor = go.name;
        // The picker's parent is named by its column and its grandparent by its row, so the cursor
        // starts on the picker's own cell without recording anything there.
        nowX = go.parent.name;
        nowY = go.parent.parent.name;
    }
    void click(Transform go)
    {
        // The arrows draw only once a colour is chosen.
        if (nowColor == null)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name.Equals("up"))
        {
            // Up lowers the row number and down raises it. When isShow returns null the cursor
            // stays where it is.
            Transform tempbk = isShow(nowX, (int.Parse(nowY) - 1) + "");
            if (tempbk != null)
            {
                tempbk.Find(nowColor).gameObject.SetActive(true);
                value[(int.Parse(tempbk.parent.name) - 1) * 5 + int.Parse(tempbk.name) - 1] = int.Parse(nowColor);
                nowY = tempbk.parent.name;
            }
            
        }
        else if (go.name.Equals("down"))
        {
            Transform tempbk = isShow(nowX, (int.Parse(nowY) + 1) + "");
            if (tempbk != null)
            {
                tempbk.Find(nowColor).gameObject.SetActive(true);
                value[(int.Parse(tempbk.parent.name) - 1) * 5 + int.Parse(tempbk.name) - 1] = int.Parse(nowColor);
                nowY = tempbk.parent.name;
            }
        }
        else if (go.name.Equals("left"))
        {
            Transform tempbk = isShow((int.Parse(nowX) - 1) + "", nowY);
            if (tempbk != null)
            {
                tempbk.Find(nowColor).gameObject.SetActive(true);
                value[(int.Parse(tempbk.parent.name) - 1) * 5 + int.Parse(tempbk.name) - 1] = int.Parse(nowColor);
                nowX = tempbk.name;
            }
        }
        else if (go.name.Equals("right"))
        {
            Transform tempbk = isShow((int.Parse(nowX) + 1) + "", nowY);
            if (tempbk != null)
            {
                tempbk.Find(nowColor).gameObject.SetActive(true);
                value[(int.Parse(tempbk.parent.name) - 1) * 5 + int.Parse(tempbk.name) - 1] = int.Parse(nowColor);
                nowX = tempbk.name;
            }
        }
        check();
    }
    /// <summary>
    /// Returns the cell at row y, column x only when both exist and none of its markers is active,
    /// so paths cannot cross or overlap; otherwise it returns null.
    /// </summary>
    Transform isShow(string x,string y)
    {
        if (shows.Find(y) != null && shows.Find(y).Find(x) != null)
        {
            Transform tempbk = shows.Find(y).Find(x);
            for (int i = 0; i < tempbk.childCount; i++)
            {
                if (tempbk.GetChild(i).gameObject.activeSelf)
                {
                    return null;
                }
            }
        }
        else
        {
            return null;
        }
        return shows.Find(y).Find(x);
    }
    void check()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            if (value[i] != answer[i])
            {
                return;
            }
        }
        Debug.Log(true);
        if (GetCanOp())
        {
            OtherCheck();
        }
    }
}
