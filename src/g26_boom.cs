/*
 * Runs a dial lock with a confirm button. Each dial button shows one active child at a time, and a
 * press advances to the next child, wrapping to the first. value holds the active child's name for
 * dial n at index n-1, so dial buttons are named by number. Pressing start compares value with
 * answer: a full match calls OtherCheck when GetCanOp allows, and any mismatch opens the failure
 * panel and closes this puzzle after 3.4 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class g26_boom : baseGuizi
{
    public Transform start;
    public Transform failedOpen;
    public Transform failedClosePanal;
    public Transform[] btns;
    public string[] startValue;
    public string[] answer;
    string[] value;
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
        NewEventInterface.AddOnEvent(start, startClick);
    }

    private void OnEnable()
    {
        base.OnEnable();
        value = new string[startValue.Length];
        for (int i = 0; i < btns.Length; i++)
        {
            for (int j = 0; j < btns[i].childCount; j++)
            {
                btns[i].GetChild(j).gameObject.SetActive(false);
            }
            // startValue entries are child names, looked up with Find, and they also seed value.
            btns[i].Find(startValue[i]).gameObject.SetActive(true);
            value[i] = startValue[i];
        }
    }
    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < go.childCount; i++)
        {
            if (go.GetChild(i).gameObject.activeSelf)
            {
                go.GetChild(i).gameObject.SetActive(false);
                if (i != go.childCount - 1)
                {
                    go.GetChild(i + 1).gameObject.SetActive(true);
                    value[int.Parse(go.name) - 1] = go.GetChild(i + 1).name;
                }
                else
                {
                    go.GetChild(0).gameObject.SetActive(true);
                    // On wrap the stored value is the literal "1", not the first child's name.
                    value[int.Parse(go.name) - 1] = "1";
                }
                return;
            }
        }
    }
    void startClick(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < value.Length; i++)
        {
            if (!value[i].Equals(answer[i]))
            {
                //show failed panal
                baseGuizi parent = failedOpen.GetComponent<baseGuizi>();
                if (parent != null)
                {
                    string key = parent.saveOpenInfoKey;
                    // The failure panel's open state is saved under its own key unless that key is
                    // empty. close later saves this puzzle as closed under its own key.
                    if (key != "")
                    {
                        SQLManager.GetInstance().ChangeOPState(key, LevelInGame, sceneInGame, true);
                    }
                    failedOpen.gameObject.SetActive(true);
                }
                timerManager.GetInstance().addTimer(3.4f, close, transform);
                return;
            }
        }
        if (GetCanOp())
        {
            OtherCheck();
        }
    }
    /// <summary>
    /// Timer callback that deactivates this puzzle and hands control to failedClosePanal's
    /// guiziContl through over().
    /// </summary>
    void close(int timerID, object userData)
    {
        if (saveOpenInfoKey != "")
        {
            SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
        }
        gameObject.SetActive(false);
        failedClosePanal.GetComponent<guiziContl>().over();
    }
}
