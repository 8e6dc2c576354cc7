/*
 * Runs a four-switch toggle puzzle where each show has two child states and value records which
 * one is visible as 1 or 2. OnEnable picks a random start and picks again whenever it already
 * equals answer, so the puzzle never opens solved. Each button flips a fixed set of switches
 * through change, and check calls OtherCheck once every value equals answer and GetCanOp allows
 * it.
 */
using UnityEngine;

public class g4_shengbo : baseGuizi {

    private int[] value = new int[4];

    public Transform[] shows, btns;

    public int[] answer;

    void Start() {
        for (int i = 0; i < btns.Length; i++) {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
    }

    void OnEnable() {
        base.OnEnable();
        for (int i = 0; i < shows.Length; i++) {
            shows[i].GetChild(0).gameObject.SetActive(false);
            shows[i].GetChild(1).gameObject.SetActive(false);
            // Integer Range excludes the upper bound, so ran is 0 or 1 and picks which child is
            // shown.
            int ran = UnityEngine.Random.Range(0,2);
            shows[i].GetChild(ran).gameObject.SetActive(true);
            value[i] = ran+1;
        }
        for (int i = 0; i < value.Length; i++) {
            if(value[i] != answer[i]) {
                return;
            }
        }
        OnEnable();
    }

    private void click(Transform go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Button names map to 1-based switch numbers, e.g. "3" flips switches 1 and 4.
        if (go.name.Equals("1")) {
            change(2);
            change(3);
            change(4);
        } else if (go.name.Equals("2")) {
            change(3);
            change(4);
        } else if (go.name.Equals("3")) {
            change(1);
            change(4);
        } else if (go.name.Equals("4")) {
            change(1);
            change(3);
            change(4);
        }
        check();
    }

    void change(int i) {
        // Callers pass 1-based switch numbers, so this converts to the array index.
        i--;
        if (shows[i].GetChild(0).gameObject.activeSelf) {
            shows[i].GetChild(0).gameObject.SetActive(false);
            shows[i].GetChild(1).gameObject.SetActive(true);
            value[i] = 2;
        } else {
            shows[i].GetChild(0).gameObject.SetActive(true);
            shows[i].GetChild(1).gameObject.SetActive(false);
            value[i] = 1;
        }
    }

    void check() {
        for (int i = 0;i <value.Length; i++) {
            if(value[i] != answer[i]){
                return;
            }
        }
        if (GetCanOp()) {
            OtherCheck();
        }
    }
}
