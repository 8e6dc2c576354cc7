/*
 * Runs a battery-slot puzzle whose slot contents are kept through GetOtherInfo and SetOtherInfo as
 * a comma-joined string. Clicking a filled slot returns its battery to the inventory. Clicking an
 * empty slot while one of the four battery items is selected places that battery, with a flying
 * copy and a delayed pop-in. Each click saves the state, and check calls OtherCheck once every
 * slot matches answer and GetCanOp allows it.
 */
using UnityEngine;
using DG.Tweening;

public class g8_fangdianchi : baseGuizi {

    public Transform[] btns;

    private string[] value;

    public string[] answer;

    public Transform[] shows;

    void Start() {
        for (int i = 0; i < btns.Length; i++) {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
        // The default ",,," splits into four empty strings, so each slot starts empty.
        string val = GetOtherInfo("g8_fangdianchi",",,,");
        value = val.Split(',');
        for (int i = 0; i < value.Length; i++) {
            for (int j = 0; j < btns[i].childCount; j++) {
                btns[i].GetChild(j).gameObject.SetActive(false);
            }
            if (value[i] != "") {
                btns[i].Find(value[i]).gameObject.SetActive(true);
            }
        }
    }

    private void click(Transform go, object[] obj) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        int index = (int)obj[0];
        for (int i = 0; i < go.childCount; i++) {
            if (go.GetChild(i).gameObject.activeSelf) {
                go.GetChild(i).gameObject.SetActive(false);
                // The slot's child is found by the stored battery name, so value[index] has to be
                // read before it is cleared.
                gameSceneManager.instance.getItem(shows[index].Find(value[index]),value[index]);
                SQLManager.GetInstance().ChangeGetItemState(value[index], LevelInGame, true);
                value[index] = "";
				setSaveValue();
                check();
                return;
            }
        }
        GameObject obj1 = gameSceneManager.instance.GetSelectOBJ();
        if (obj1 != null) {
            if (obj1.name.Equals("g8_hong") || obj1.name.Equals("g8_huang") || obj1.name.Equals("g8_lan") || obj1.name.Equals("g8_lv")) {
                value[index] = obj1.name;
                Transform daoju = obj1.transform.Find("daoju");
                // The copy is reparented to the UI root with its world position kept, so it leaves
                // its original parent while it moves.
                Transform ItemClone = Instantiate(daoju, daoju.position, daoju.rotation, daoju.parent);
                ItemClone.SetParent(uiManager.instance.transform,true);
                // The 0.5 s timer matches the 0.5 s flight, so the placed battery appears as the
                // copy arrives, and the copy is destroyed when its tween is killed.
                timerManager.GetInstance().addTimer(0.5f, showPlaced, btns[index].Find(value[index]));
                ItemClone.DOMove(btns[index].position,0.5f).OnKill(delegate () {
                    DestroyObject(ItemClone.gameObject);
                });
                gameSceneManager.instance.useItem(obj1.name,true);
            }
        }
		setSaveValue();
        check();
    }

	void setSaveValue() {
		string allValue = "";
		// Joins entries with commas and no trailing comma, e.g. four slots with two filled give
		// "g8_hong,,g8_lan,".
		for (int i = 0; i < value.Length - 1; i++) {
			allValue += value[i] + ",";
		}
		allValue += value[value.Length - 1];
		SetOtherInfo("g8_fangdianchi", allValue);
	}

    void showPlaced(int id,object go) {
        Transform battery = (Transform)go;
        battery.gameObject.SetActive(true);
        // Zero-duration tweens set alpha and scale to 0 at once, then both return to 1 over 0.3 s
        // with an overshooting ease.
        battery.GetComponent<UnityEngine.UI.Image>().DOFade(0, 0);
        battery.DOScale(0, 0);
        battery.DOScale(1, 0.3f).SetEase(Ease.OutBack);
        battery.GetComponent<UnityEngine.UI.Image>().DOFade(1, 0.3f);
    }

    void check() {
        for (int i = 0; i < value.Length; i++) {
            if (value[i] != answer[i]) {
                return;
            }
        }
        if (GetCanOp()) {
            OtherCheck();
        }
    }
}
