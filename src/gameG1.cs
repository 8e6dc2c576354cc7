using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;


/// <summary>
/// Wheel that spreads two bars apart each turn; the third turn finishes the puzzle.
/// </summary>
public class g10_door : baseGuizi
{
    public Transform gun1;
    public Transform gun2;
    public Transform lun;
    private int count = 0;

    private void Start()
    {
        NewEventInterface.AddOnEvent(lun, click);
    }

    private void OnEnable()
    {
        base.OnEnable();
    }

    void click(Transform go)
    {
        // The third turn is the last; taps while it is still running are ignored.
        if (count == 3)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        Sequence s = DOTween.Sequence();
        // count drives the absolute rotation: after n clicks the wheel sits at n * 90 degrees.
        count++;
        float x1 = gun1.GetComponent<RectTransform>().anchoredPosition.x;
        float x2 = gun2.GetComponent<RectTransform>().anchoredPosition.x;

        s.Append(lun.DOLocalRotate(new Vector3(0, 0, count * 90), 0.5f));
        
        // These moves are not in the sequence, so they run alongside the rotation; each click
        // moves the bars 90 further apart.
        gun1.DOLocalMoveX(x1 - 90, 0.5f);
        gun2.DOLocalMoveX(x2 + 90, 0.5f);
        // Checked after the rotation completes; removing the event component stops further turns.
        s.AppendCallback(() =>
        {
            if (count == 3)
            {
                Destroy(lun.GetComponent<NewEventInterface>());
                OtherCheck();
            }
        });
    }

}

/// <summary>
/// Sequence lock: hand counts as 1 and foot as 2, and each press must match answer at the current
/// position.
/// </summary>
public class g10_patizi : baseGuizi
{
    public Transform bg;
    public Transform hand;
    public Transform foot;
    public int[] answer;
    int[] value;
    /// <summary>
    /// Each correct press scrolls bg down by movey; a wrong one resets it to 847 and restarts the
    /// sequence from the first entry.
    /// </summary>
    public float movey = 234.5f;
    public float time = 0.5f;
    private int count = 0;

    private void Start()
    {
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
        // Restores the start position and progress on every open, so a partial sequence is not
        // kept.
        bg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 847);
        count = 0;
    }

    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        // Any clicked object not named "hand" counts as a foot press.
        if (go.name.Equals("hand")) { value[count] = 1; }
        else value[count] = 2;
        if (value[count] == answer[count])
        {
            // The step is counted from the start position, so a press during a scroll still lands
            // on its own step.
            float bgY = 847 - movey * count;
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
        if (count == answer.Length)
        {
            // Hiding both buttons stops clicks after completion, when count would otherwise index
            // past the arrays.
            hand.gameObject.SetActive(false);
            foot.gameObject.SetActive(false);
            OtherCheck();
        }

    }



}
/// <summary>
/// Telescope with compass buttons; each switches the page and shows the matching view under shows.
/// </summary>
public class g12_qianwangjing : baseGuizi
{
    public Transform[] btns;
    public Transform[] number;
    public Transform shows;
    public Transform clickOpen;
    private void Start()
    {
        for(int i=0;i<btns.Length;i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
    }

    private void OnEnable()
    {
        base.OnEnable();
        for(int i=0;i<shows.childCount;i++)
        {
            shows.GetChild(i).gameObject.SetActive(false);
        }
        // The N view and the first button start selected, so btns[0] is expected to be N.
        shows.Find("N").gameObject.SetActive(true);
        for (int i=0;i< btns.Length; i++)
        {
            btns[i].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }
        btns[0].GetComponent<Image>().color = new Color(1, 1,1);
        // Numbers appear only once the panel can be operated.
        if (GetCanOp())
        {
            for (int i = 0; i < number.Length; i++)
            {
                number[i].gameObject.SetActive(true);
            }
            OtherCheck();
        }
        else
        {
            for (int i = 0; i < number.Length; i++)
            {
                number[i].gameObject.SetActive(false);
            }
        }
    }

    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        if (go.name.Equals("N"))
        {
            GameManager.GetInstance().changeCurPage(5);
        }
        else if (go.name.Equals("E"))
        {
            GameManager.GetInstance().changeCurPage(6);
        }
        else if (go.name.Equals("W"))
        {
            GameManager.GetInstance().changeCurPage(7);
        }
        else if (go.name.Equals("S"))
        {
            GameManager.GetInstance().changeCurPage(8);
        }

        // The first button press opens clickOpen and records that opened state under its save key.
        if (!clickOpen.gameObject.activeSelf)
        {
            string key = "";
            baseGuizi bs = clickOpen.GetComponent<baseGuizi>();
            if (bs != null)
            {
                key = bs.saveOpenInfoKey;
            }
            if (key != "")
            {
                int curSence = sceneInGame;
                if (bs.isItemPanelShow)
                {
                    // Item-panel objects are saved under scene 0 instead of the current scene.
                    curSence = 0;
                }
                SQLManager.GetInstance().ChangeOPState(key, LevelInGame, curSence, true);
            }
            clickOpen.gameObject.SetActive(true);
        }

        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }
        go.GetComponent<Image>().color = new Color(1, 1, 1);

        for (int i = 0; i < shows.childCount; i++)
        {
            shows.GetChild(i).gameObject.SetActive(false);
        }

        // S has no child view under shows, so all views stay hidden.
        if (go.name.Equals("S")) return;
        shows.Find(go.name).gameObject.SetActive(true);
    }
}
