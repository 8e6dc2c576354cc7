/*
 * Runs a 4x4 lights-out puzzle in which each show child is named row*10+column, with both digits
 * from 1 to 4. grid holds 1 while a cell's child is hidden and 0 while it is shown. A button click
 * toggles its own cell and each neighbour above, below, left and right that lies inside the board,
 * and check calls OtherCheck once every cell is shown.
 */
using UnityEngine;

public class g5_daying : baseGuizi {

    /// <summary>
    /// Static fields are initialised before instance field initialisers run, so this is already 4
    /// by 4.
    /// </summary>
    private int[,] grid = new int[x,y];

    private static int x = 4, y = 4;

    public Transform btn, show;

    void Start() {
        for (int i = 0; i < btn.childCount; i++) {
            NewEventInterface.AddOnEvent(btn.GetChild(i), click);
        }
        for (int i = 0; i < x; i++) {
            for (int j = 0; j < y; j++) {
                grid[i,j] = 1;
            }
        }
    }

    void OnEnable() {
        for (int i = 0; i < x; i++) {
            for (int j = 0; j < y; j++) {
                grid[i,j] = 1;
            }
        }
        for (int i = 0; i < show.childCount; i++) {
            show.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void click(Transform go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // For button "11", the top-row and first-column tests skip the -10 and -1 neighbours, so
        // only 21, 12 and 11 are toggled.
        int name = int.Parse(go.name);
        if(name / 10 != 1) {
            GameObject go1 = show.Find((name - 10).ToString()).gameObject;
            change(go1);
        }
        if (name / 10 != 4) {
            GameObject go2 = show.Find((name + 10).ToString()).gameObject;
            change(go2);
        }
        if (name % 10 != 1) {
            GameObject go3 = show.Find((name - 1).ToString()).gameObject;
            change(go3);
        }
        if (name % 10 != 4) {
            GameObject go4 = show.Find((name + 1).ToString()).gameObject;
            change(go4);
        }
        GameObject go5 = show.Find(name.ToString()).gameObject;
        change(go5);
        check();
    }

    void change(GameObject obj) {
        int a, b;
        if (obj.activeSelf) {
            obj.SetActive(false);
            // A name such as "23" becomes grid index [1,2].
            a =  (int.Parse(obj.name)/10 -1);
            b = (int.Parse(obj.name) % 10 - 1);
            grid[a, b] = 1;
        } else {
            obj.SetActive(true);
            int c = (int.Parse(obj.name) / 10 - 1);
            int d = (int.Parse(obj.name) % 10 - 1);
            grid[c, d] = 0;
        }
    }

    /// <summary>
    /// Any cell still at 1, meaning hidden, stops the check.
    /// </summary>
    void check() {
        for (int i = 0; i < x; i++) {
            for (int j = 0; j < y; j++) {
                if(grid[i,j] != 0) {
                    return;
                }
            }
        }
        OtherCheck();
    }
}
