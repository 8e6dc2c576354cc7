/*
 * Runs a rotating-disc puzzle in which rotate holds each disc's clockwise quarter turns, from 0 to
 * 3. OnEnable gives every disc a random angle and rolls again if all are already at 0. Clicking
 * disc k turns it and every later disc by one step, and check calls OtherCheck once all discs are
 * back at 0.
 */
using DG.Tweening;
using UnityEngine;

public class g6_zhuanpan : baseGuizi {

    private int[] rotate = new int[5];

    public Transform[] pan;

    void Start() {
        for (int i = 0; i < pan.Length; i++) {
            // Only pixels with alpha of at least 0.5 receive clicks, so the transparent parts of
            // overlapping discs don't catch them.
            pan[i].GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 0.5f;
            NewEventInterface.AddOnEvent(pan[i], click,i);
        }
    }

    void OnEnable() {
        base.OnEnable();
        for (int i = 0; i < pan.Length; i++) {
            int ran = Random.Range(0, 4);
            pan[i].localRotation = Quaternion.Euler(0,0,-ran * 90);
            rotate[i] = ran;
        }
        for (int i = 0; i < rotate.Length; i++) {
            if(rotate[i] != 0) {
                return;
            }
        }
        OnEnable();
    }

    private void click(Transform go, object[] obj) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Example: clicking disc 2 of 5 turns discs 2, 3 and 4; a disc at 3 wraps to 0 and tweens
        // back to 0 degrees.
        for (int i = (int)obj[0]; i < pan.Length; i++) {
            if(rotate[i] == 3) {
                rotate[i] = 0;
                pan[i].DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
            } else {
                rotate[i]++;
                pan[i].DOLocalRotate(new Vector3(0, 0, -rotate[i] * 90), 0.5f);
            }
        }
        check();
    }

    void check() {
        for (int i = 0; i < rotate.Length; i++) {
            if(rotate[i] != 0) {
                return;
            }
        }
        Debug.Log(111);
        OtherCheck();
    }
}
