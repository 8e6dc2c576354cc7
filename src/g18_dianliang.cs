/*
 * Runs a whack-a-mole style round on a grid of buttons. A repeating timer lights one random target
 * on an empty button, fades it in and out, and counts it as a miss if it is still lit when the
 * fade ends. Clicks count as hits on a lit button and as misses on an empty one. check compares
 * both counts after every change: reaching failedNum misses swaps this panel for failedOpen, and
 * reaching successNum hits calls OtherCheck once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class g18_dianliang : baseGuizi
{
    public Transform[] btns;
    public float showSpeed;
    public float hideSpeed;
    public float showTime;
    public int successNum;
    public int failedNum;
    public Transform failedOpen;
    /// <summary>
    /// Hits and misses since the panel was last enabled; OnEnable zeroes both.
    /// </summary>
    int trueCount;
    int falseCount;
    int showID;
    /// <summary>
    /// Set on enable and cleared after the failure panel opens, so check opens it at most once per
    /// enable.
    /// </summary>
    bool isShow;
    /// <summary>
    /// Set once the success count is reached; it blocks further clicks and keeps OtherCheck from
    /// running twice.
    /// </summary>
    bool isover;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
        showID = timerManager.GetInstance().addTimer(this.transform, 0, showSpeed, updata);
    }
    private void OnEnable()
    {
        base.OnEnable();
        isShow = true;
        // Hides every target so each enable starts with an empty grid.
        for (int i = 0; i < btns.Length; i++)
        {
            for (int j = 0; j < btns[i].childCount; j++)
            {
                btns[i].GetChild(j).gameObject.SetActive(false);
            }
        }
        trueCount = 0;
        falseCount = 0;
    }
    void click(Transform go)
    {
        if (isover) return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // A button counts as hit only if one of its children is lit; hiding it here also means the
        // fade callback later sees it inactive and does not count a miss.
        for (int i = 0; i < go.childCount; i++)
        {
            if (go.GetChild(i).gameObject.activeSelf)
            {
                trueCount++;
                go.GetChild(i).gameObject.SetActive(false);
                check();
                return;
            }
        }
        // Clicking a button with nothing lit is a miss.
        falseCount++;
        check();
    }
    void updata(int timerID, params object[] args)
    {
       
        Sequence sequence = DOTween.Sequence();
        // The index is drawn from 0 to 19 only; whenever the chosen button already has a lit
        // child, the loop re-rolls and restarts with i = -1, so a new target only lands on an
        // empty button.
        int index = Random.Range(0, 20);
        for (int i = 0; i < btns[index].childCount; i++)
        {
            if (btns[index].GetChild(i).gameObject.activeSelf)
            {
                index = Random.Range(0, 20);
                i = -1;
            }
        }
        // Picks one of the first four children of that button as the target.
        int index1 = Random.Range(0, 4);
        GameObject go = btns[index].GetChild(index1).gameObject;
        go.SetActive(true);
        // Fades in, then out, each over showTime, so a target stays up for twice showTime;
        // showTime 0.5 gives one second to click it.
        sequence.Append(btns[index].GetChild(index1).GetComponent<Image>().DOFade(1, showTime));
        sequence.Append(btns[index].GetChild(index1).GetComponent<Image>().DOFade(0, showTime));
        sequence.AppendCallback(() =>
        {
            // Still active means the player never clicked it, so it becomes a miss.
            if (go.activeSelf)
            {
                falseCount++;
                go.SetActive(false);
                check();
            }
        });
    }

    void check() 
    {
        // Failure is tested before success, so a state meeting both limits counts as failure.
        if (falseCount >= failedNum)
        {
            baseGuizi bg = failedOpen.GetComponent<baseGuizi>();
            if (bg != null && isShow)
            {
                string key = bg.saveOpenInfoKey;
                if (key != "")
                {
                    // Records failedOpen's key as open and this panel's key as closed before
                    // switching the two panels.
                    SQLManager.GetInstance().ChangeOPState(key, LevelInGame, sceneInGame, true);
                }
                failedOpen.gameObject.SetActive(true);
                if (saveOpenInfoKey != "")
                {
                    SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
                }
                isShow = false;
                this.gameObject.SetActive(false);
                
            }
        }
        else
        {
            if (trueCount >= successNum)
            {
                if (isover) return;
                isover = true;
                OtherCheck();
            }
        }
    }
}
