/*
 * Runs a cut-the-wires round. Each click reveals that button's shows entry and hides the button,
 * and the button's name is compared with the next entry in answer. If every answer is cut in
 * order, OtherCheck runs when GetCanOp allows it. A wrong cut, or a full sequence without
 * GetCanOp, opens failedOpen and closes failedClosePanal through guiziContl after 2.4 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class g21_chaidan : baseGuizi
{
    public Transform[] shows;
    public Transform[] btns;
    public int[] answer;
    int count;
    public Transform failedOpen;
    public Transform failedClosePanal;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            // Passes the array index so click can find the matching shows entry without parsing
            // the name.
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        count = 0;
        for (int i = 0; i < btns.Length; i++)
        {
            // Indexes shows by btns' length, so shows must have at least as many entries as btns.
            shows[i].gameObject.SetActive(false);
            btns[i].gameObject.SetActive(true);
        }
    }
    void click(Transform go, params object[] obj)
    {
        // Once every answer wire is cut, the rest can no longer be cut.
        if (count == answer.Length)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        int index = (int)obj[0];
        shows[index].gameObject.SetActive(true);
        btns[index].gameObject.SetActive(false);
        // Order matters: the clicked wire's name must equal the answer at position count.
        if (go.name == answer[count].ToString())
        {
            count++;
            if (count == answer.Length && GetCanOp())
            {
                OtherCheck();
            }
            else if (count == answer.Length && !GetCanOp())
            {
                baseGuizi bg = failedOpen.GetComponent<baseGuizi>();
                if (bg != null)
                {
                    string key = bg.saveOpenInfoKey;
                    if (key != "")
                    {
                        SQLManager.GetInstance().ChangeOPState(key, LevelInGame, sceneInGame, true);
                    }
                    failedOpen.gameObject.SetActive(true);
                }
                // Even a correct sequence takes the failure path when GetCanOp is false.
                timerManager.GetInstance().addTimer(2.4f, close, this.transform);
            }
        }
        else
        {
            baseGuizi bg = failedOpen.GetComponent<baseGuizi>();
            if (bg != null)
            {
                string key = bg.saveOpenInfoKey;
                if (key != "")
                {
                    SQLManager.GetInstance().ChangeOPState(key, LevelInGame, sceneInGame, true);
                }
                failedOpen.gameObject.SetActive(true);
            }
            timerManager.GetInstance().addTimer(2.4f, close, this.transform);
        }
    }
    /// <summary>
    /// Timer callback that ends the round by calling over on failedClosePanal's guiziContl.
    /// </summary>
    void close(int timerID, object userData)
    {
        failedClosePanal.GetComponent<guiziContl>().over();
    }
}
