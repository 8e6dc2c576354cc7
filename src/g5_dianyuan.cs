/*
 * Runs a placement puzzle in which sele holds pieces named by numbers and shows holds nine slots
 * named "1" to "9". value stores the number placed in each slot, or 0 when it is empty. seleClick
 * marks a piece, and a slot click either gives back its current piece or takes the marked one.
 * After each change check compares the slots in groups of three against target sums, switching
 * each group's light and changing the page. It calls OtherCheck once all lights are on.
 */
using UnityEngine;

public class g5_dianyuan : baseGuizi {

    private int[] value = new int[9];

    public Transform[] sele, shows, light;

    void Start() {
        for (int i = 0; i < sele.Length; i++) {
            NewEventInterface.AddOnEvent(sele[i], seleClick);
        }
        for (int i = 0; i < shows.Length; i++) {
            NewEventInterface.AddOnEvent(shows[i], click);
        }
    }

    void OnEnable() {
        base.OnEnable();
        for (int i = 0; i < value.Length; i++) {
            value[i] = 0;
        }
        for (int i = 0; i < sele.Length; i++) {
            sele[i].gameObject.SetActive(true);
            sele[i].GetChild(0).gameObject.SetActive(false);
        }
        for (int i = 0; i < shows.Length; i++) {
            for (int j = 0; j < shows[i].childCount; j++) {
                shows[i].GetChild(j).gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < light.Length; i++) {
            light[i].gameObject.SetActive(false);
        }
    }

    private void seleClick(Transform go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Clicking the piece that is already marked just unmarks it; otherwise all marks are
        // cleared first, so at most one piece is marked.
        if (go.GetChild(0).gameObject.activeSelf) {
            go.GetChild(0).gameObject.SetActive(false);
            return;
        }
        for (int i = 0; i < sele.Length; i++) {
            sele[i].GetChild(0).gameObject.SetActive(false);
        }
        go.GetChild(0).gameObject.SetActive(true);
    }

    private void click(Transform go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < go.childCount; i++) {
            if (go.GetChild(i).gameObject.activeSelf) {
                go.GetChild(i).gameObject.SetActive(false);
                // The slot child has the same name as the piece, so the piece is found among
                // sele's siblings and shown again.
                sele[0].parent.Find(go.GetChild(i).name).gameObject.SetActive(true);
                value[int.Parse(go.name) - 1] = 0;
                check();
                return;
            }
        }
        // If no piece is marked, the click does nothing.
        for (int i = 0; i < sele.Length; i++) {
            if (sele[i].GetChild(0).gameObject.activeSelf) {
                sele[i].GetChild(0).gameObject.SetActive(false);
                sele[i].gameObject.SetActive(false);
                go.Find(sele[i].name).gameObject.SetActive(true);
                value[int.Parse(go.name) - 1] = int.Parse(sele[i].name);
                check();
                return;
            }
        }
    }

    private void check() {
        // Slots 1–3, 4–6 and 7–9 form the three groups. Every sum is checked again on each call,
        // so taking a piece out turns its group's light off.
        if (value[0] + value[1] + value[2] == 32) {
            light[0].gameObject.SetActive(true);
			GameManager.GetInstance().changeCurPage(2);
        } else {
            light[0].gameObject.SetActive(false);
        }
        if (value[3] + value[4] + value[5] == 26) {
            light[1].gameObject.SetActive(true);
			GameManager.GetInstance().changeCurPage(3);
        } else {
            light[1].gameObject.SetActive(false);
        }
        if (value[6] + value[7] + value[8] == 29) {
            light[2].gameObject.SetActive(true);
			GameManager.GetInstance().changeCurPage(4);
        } else {
            light[2].gameObject.SetActive(false);
        }
        // All lights must be on, so one unlit group stops completion.
        for (int i = 0; i < light.Length; i++) {
            if (!light[i].gameObject.activeSelf) {
                return;
            }
        }
        if (GetCanOp()) {
            OtherCheck();
        }
    }
}
