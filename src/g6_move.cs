/*
 * Moves an avatar through walls using four buttons registered for their press event, and reacts to
 * named triggers reported through Click1. Triggers open or close doors under 墙/menN by swapping
 * their open and close children and change the page; trigger 5 ends play through onOpen. Objects 6
 * to 8 can only be collected while door 1 is open, and collecting all three closes door 1 and puts
 * them back. Disabling returns the avatar to its start and closes doors 1 to 4.
 */
using UnityEngine;

public class g6_move : baseGuizi {

    Transform move_shang = null;

    Transform move_xia = null;

    Transform move_zuo = null;

    Transform move_you = null;

    Transform avatar = null;

    bool isOver = false;

    private bool isInit = false;

    private Vector3 oldPos;

    private bool reset = false;

    private int caiDanCount;

    // Use this for initialization
    void Start() {
        move_shang = transform.Find("btn/1");
        move_xia = transform.Find("btn/2");
        move_zuo = transform.Find("btn/3");
        move_you = transform.Find("btn/4");
        avatar = transform.Find("墙/item");
        // oldPos is captured once, and init restores it.
        oldPos = avatar.localPosition;
        NewEventInterface.AddOnEvent(move_shang, click, "onPress");
        NewEventInterface.AddOnEvent(move_xia, click, "onPress");
        NewEventInterface.AddOnEvent(move_zuo, click, "onPress");
        NewEventInterface.AddOnEvent(move_you, click, "onPress");
        isInit = true;
    }

    void init() {
        avatar.localPosition = oldPos;
        Close(1);
        Close(2);
        Close(3);
        Close(4);
    }

    new private void OnDisable() {
        init();
        reset = true;
    }

    new void OnEnable() {
        // OnEnable runs before Start on the first activation, before these transforms are found,
        // so init waits until isInit is set.
        if (!isInit)
            return;
        init();
    }

    private void click(Transform tr) {
        // After a disable, the avatar is switched off and on once on the next press, before any
        // move.
        if (reset) {
            avatar.gameObject.SetActive(false);
            avatar.gameObject.SetActive(true);
            reset = false;
        }
        if (isOver) {
            return;
        }
        if (tr == move_shang) {
            move(new Vector3(0, 1, 0));
        } else if (tr == move_xia) {
            move(new Vector3(0, -1, 0));
        } else if (tr == move_zuo) {
            move(new Vector3(-1, 0, 0));
        } else if (tr == move_you) {
            Debug.Log(1);
            move(new Vector3(1, 0, 0));
        }
    }

    private void move(Vector3 dire) {
        // Scaling by Time.deltaTime makes each call cover 2 units per second of frame time, and
        // CharacterController.Move stops at colliders.
        Vector3 move = dire * Time.deltaTime * 2;
        avatar.GetComponent<CharacterController>().Move(move);
    }

    /// <summary>
    /// Called by g6_enterColider through SendMessage with the trigger object; the trigger's name
    /// chooses the reaction.
    /// </summary>
    public void Click1(GameObject go) {
        if (go.name == "1") {
            openOrClose("1");
            GameManager.GetInstance().changeCurPage(9);
        } else if (go.name == "2") {
            openOrClose("2");
            GameManager.GetInstance().changeCurPage(10);
        } else if (go.name == "3") {
            openOrClose("3");
            openOrClose("5");
            GameManager.GetInstance().changeCurPage(12);
        } else if (go.name == "4") {
            openOrClose("2");
            openOrClose("4");
            openOrClose("5");
            GameManager.GetInstance().changeCurPage(11);
        } else if (go.name == "5") {
            isOver = true;
            onOpen();
            GameManager.GetInstance().changeCurPage(13);
        } else if (go.name == "6") {
            // A collectable only counts while door 1 is open.
            if (transform.Find("墙/men1/open").gameObject.activeSelf) {
                caiDanCount++;
                go.gameObject.SetActive(false);
            }
        } else if (go.name == "7") {
            if (transform.Find("墙/men1/open").gameObject.activeSelf) {
                caiDanCount++;
                go.gameObject.SetActive(false);
            }
        } else if (go.name == "8") {
            if (transform.Find("墙/men1/open").gameObject.activeSelf) {
                caiDanCount++;
                go.gameObject.SetActive(false);
            }
        }
        // All three were collected while door 1 was open, so openOrClose closes it, sets
        // caiDanCount to 0 and shows 6 to 8 again.
        if (caiDanCount == 3) {
            openOrClose("1");
        }
    }

    void openOrClose(string numb) {
        GameObject open = transform.Find("墙/men" + numb + "/open").gameObject;
        GameObject close = transform.Find("墙/men" + numb + "/close").gameObject;
        if (open.activeSelf) {
            open.SetActive(false);
            close.SetActive(true);
            // Closing door 1 resets the collectables.
            if (numb.Equals("1")) {
                caiDanCount = 0;
                for (int i = 6; i < 9; i++) {
                    transform.Find("墙/" + i).gameObject.SetActive(true);
                }
            }
        } else {
            open.SetActive(true);
            close.SetActive(false);
        }
    }

    void Close(int numb) {
        GameObject open = transform.Find("墙/men" + numb + "/open").gameObject;
        GameObject close = transform.Find("墙/men" + numb + "/close").gameObject;
        open.SetActive(false);
        close.SetActive(true);
    }
}
