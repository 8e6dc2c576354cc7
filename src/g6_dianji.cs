/*
 * Checks that the shows are clicked in the order given by answer, comparing each clicked name with
 * the entry at count. A correct click flashes the first child and advances count. A wrong click
 * flashes the second child and then errorOpen swaps this panel for the 错误时打开 objects, recording
 * open states through SQLManager. Once the whole of answer has been entered, OtherCheck is called.
 */
using DG.Tweening;
using UnityEngine;

public class g6_dianji : baseGuizi {

    public Transform[] shows, 错误时打开;

    public int[] answer;
    private int count;

    void Start() {
        for (int i = 0; i < shows.Length; i++) {
            NewEventInterface.AddOnEvent(shows[i], click);
        }
    }

    void OnEnable() {
        base.OnEnable();
        count = 0;
    }

    private void click(Transform go) {
        // Once the whole sequence is in, further clicks are ignored.
        if (count == answer.Length)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Sequence seq = DOTween.Sequence();
        if (go.name.Equals(answer[count].ToString())) {
            seq.AppendCallback(delegate () {
                go.GetChild(0).gameObject.SetActive(true);
            });
            seq.Append(go.GetChild(0).GetComponent<UnityEngine.UI.Image>().DOColor(new Color(1, 1, 1, 1f), 0.5f));
            seq.Append(go.GetChild(0).GetComponent<UnityEngine.UI.Image>().DOColor(new Color(1, 1, 1, 0f), 0.5f));
            // count advances now rather than when the flash ends, so a click during the animation
            // is already checked against the next entry.
            count++;
            seq.AppendCallback(delegate () {
                go.GetChild(0).gameObject.SetActive(false);
                check();
            });
        } else {
            seq.AppendCallback(delegate () {
                go.GetChild(1).gameObject.SetActive(true);
            });
            seq.Append(go.GetChild(1).GetComponent<UnityEngine.UI.Image>().DOColor(new Color(1, 1, 1, 1f), 0.5f));
            seq.Append(go.GetChild(1).GetComponent<UnityEngine.UI.Image>().DOColor(new Color(1, 1, 1, 0f), 0.5f));
            seq.AppendCallback(delegate () {
                go.GetChild(1).gameObject.SetActive(false);
            });
            // count is not reset here; errorOpen deactivates this object, and OnEnable sets count
            // back to 0.
            seq.AppendCallback(errorOpen);
        }
    }

    void errorOpen() {
        for (int i = 0; i < 错误时打开.Length; i++) {
            GameObject gameObj = 错误时打开[i].gameObject;
            if (gameObj != null) {
                string okey = "";
                baseGuizi guizi = gameObj.GetComponent<baseGuizi>();
                if (guizi != null) {
                    okey = guizi.saveOpenInfoKey;
                }
                // An empty key, which includes an object with no baseGuizi, skips the save, so
                // guizi is non-null inside this block.
                if (okey != "") {
                    int tSceneInGame = sceneInGame;
                    // Objects flagged as shown in the item panel are saved with scene 0.
                    if (guizi.isItemPanelShow)
                        tSceneInGame = 0;
                    SQLManager.GetInstance().ChangeOPState(okey, LevelInGame, tSceneInGame, true);
                }
                gameObj.gameObject.SetActive(true);
            }

        }
        // This panel is marked closed before it deactivates itself.
        if (saveOpenInfoKey != "")
            SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
        gameObject.SetActive(false);
    }

    void check() {
        if (count == answer.Length) {
            OtherCheck();
        }
    }
}
