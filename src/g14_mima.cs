/*
 * A code lock with several stages. Keypad buttons fill the shows slots left to right with their
 * names. When the entry reaches the length of answer[countNum], it is either accepted or
 * discarded. Each accepted code advances countNum, saves it with SetOtherInfo, changes
 * GameManager's page for the first five stages, and slides the count marker down 68 units. After
 * the last code, OtherCheck runs once the slide ends. OnEnable reloads the saved countNum and
 * clears the entry.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class g14_mima : baseGuizi
{

    public Transform[] btns;
    public Transform[] shows;
    public Transform count;
    public string[] answer;
    private string value;
    private int countNum;
    private bool isover;
    private Vector3 laidOut;

    private void Awake()
    {
        base.Awake();
        // The position is captured in Awake, before OnEnable moves the marker, so offsets never
        // pile up across reopenings.
        laidOut = count.localPosition;
    }

    private void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        string str = GetOtherInfo("g14_mima", "0", -1, -1);
        // The saved number of solved codes restores the marker's offset from its laid-out
        // position, e.g. 2 solved puts it 136 below, however often the panel is reopened.
        countNum = int.Parse(str);
        RectTransform rect = count.GetComponent<RectTransform>();
        rect.transform.localPosition = laidOut + new Vector3(0,(countNum * -68),0);
        value = "";
        for (int i = 0; i < shows.Length; i++)
        {
            shows[i].GetComponent<Text>().text = "";
        }
    }

    private void click(Transform go)
    {
        if (isover || countNum == answer.Length)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Sequence s = DOTween.Sequence();
        for (int i = 0; i < shows.Length; i++)
        {
            if (shows[i].GetComponent<Text>().text.Equals(""))
            {
                // If every slot is already full, the name is not added to value. shows needs at
                // least as many slots as the longest answer.
                shows[i].GetComponent<Text>().text = go.name;
                value += go.name;
                break;
            }
        }
        // answer[countNum] is indexed before completion is checked, so input stops once countNum
        // equals answer.Length, also after a reload, where isover starts false.
        if (value.Length == answer[countNum].Length)
        {
            if (value.Equals(answer[countNum]))
            {
                // The slide is relative to the marker's current y. Once it ends, this matches
                // OnEnable's offset of countNum * -68.
                float height = count.localPosition.y;
                countNum++;
                if(countNum == 1)
                {
                    GameManager.GetInstance().changeCurPage(3);
                }
                else if (countNum == 2)
                {
                    GameManager.GetInstance().changeCurPage(4);
                }
                else if (countNum == 3)
                {
                    GameManager.GetInstance().changeCurPage(5);
                }
                else if (countNum == 4)
                {
                    GameManager.GetInstance().changeCurPage(6);
                }
                else if (countNum == 5)
                {
                    GameManager.GetInstance().changeCurPage(7);
                }
                SetOtherInfo("g14_mima", countNum + "", -1, -1);
                s.Append(count.DOLocalMoveY(height - 68, 0.5f));
                // isover is set only after the 0.5 s slide. Clicks during the slide are already
                // refused, because countNum equals answer.Length.
                s.AppendCallback(delegate
                {
                    if (countNum == answer.Length)
                    {
                        isover = true;
                        OtherCheck();
                    }
                });
            }
            // Whether the code was right or wrong, a full-length entry is always cleared.
            value = "";
            for (int i = 0; i < shows.Length; i++)
            {
                shows[i].GetComponent<Text>().text = "";
            }
        }
    }
}
