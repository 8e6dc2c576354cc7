/*
 * Switches between views by button name: a tap on N, E, W or S sends GameManager to page 5, 6, 7
 * or 8, lights that button and shows the child of shows with the same name. The first tap also
 * activates clickOpen and, when it carries a baseGuizi with a save key, stores its open state
 * through SQLManager. Each enable resets the panel to child N and btns[0], and shows the number
 * objects only while GetCanOp() returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class g12_qianwangjing : baseGuizi
{
    /// <summary>
    /// Buttons are told apart only by their object names; btns[0] is the one lit on every enable.
    /// </summary>
    public Transform[] btns;
    public Transform[] number;
    public Transform shows;
    /// <summary>
    /// Activated on the first tap while it is still inactive; its baseGuizi, if any, supplies the
    /// key under which that open state is saved.
    /// </summary>
    public Transform clickOpen;
    private void Start()
    {
        for(int i=0;i<btns.Length;i++)
        {
            // Handlers are added in Start, which Unity runs once per component, so enabling the
            // panel again does not add them a second time.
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
        shows.Find("N").gameObject.SetActive(true);
        for (int i=0;i< btns.Length; i++)
        {
            // Unselected buttons are tinted 0.6 grey and the selected one is set back to white;
            // click repeats this for the tapped button.
            btns[i].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }
        btns[0].GetComponent<Image>().color = new Color(1, 1,1);
        // OtherCheck runs only on this branch, after the number objects are shown.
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

        // A name other than these four changes no page but still goes through the steps below.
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

        // Runs only while clickOpen is inactive, so its state is saved once; after that the object
        // stays active and later taps skip this block.
        if (!clickOpen.gameObject.activeSelf)
        {
            string key = "";
            baseGuizi bs = clickOpen.GetComponent<baseGuizi>();
            if (bs != null)
            {
                key = bs.saveOpenInfoKey;
            }
            // With no baseGuizi, or an empty key, nothing is saved, but clickOpen is still
            // activated.
            if (key != "")
            {
                // A puzzle shown in the item panel is saved under scene 0, the same scene
                // gameSceneManager.Start uses when it reads the state back.
                int curSence = sceneInGame;
                if (bs.isItemPanelShow)
                {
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

        // S hides every child of shows and shows none of them.
        if (go.name.Equals("S")) return;
        shows.Find(go.name).gameObject.SetActive(true);
    }
}
