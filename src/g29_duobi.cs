/*
 * Runs a dodging minigame. The left and right buttons shift item one step among three lanes
 * through its CharacterController, while timers spawn falling stones that speed up in stages. Hits
 * arrive through Click1 and tint item redder; the third hit cancels the timers, opens failedOpen
 * and closes failedClosePanal. Surviving to the end timer moves item off upward and calls
 * OtherCheck. OnEnable restarts everything: it cancels old timers, destroys leftover stones and
 * schedules the stages again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g29_duobi : baseGuizi {

    public Transform item;
    public Transform left;
    public Transform right;

    /// <summary>
    /// Ids of the stage-change and end timers, kept so that OnEnable and failed can cancel them.
    /// </summary>
    int[] TMid = new int[4];
    /// <summary>
    /// While true, the next button press turns item off and on before moving it. OnDisable sets it
    /// again, so this happens once per session.
    /// </summary>
    bool reset = true;

    public Transform failedOpen;
    public Transform failedClosePanal;

    public Transform[] stoneList;
    public Transform[] stoneRoot;
    int damageCount;
    public float fallSpeed;
    public float creatSpeed;
    public int endTime;
    /// <summary>
    /// Lane offset of item, kept between -1 and 1.
    /// </summary>
    int moveRoot;
    int creatTM;
    bool isOver;

    void Start () {
        NewEventInterface.AddOnEvent(left, click);
        NewEventInterface.AddOnEvent(right, click);
        
    }

    new void OnEnable () {

        base.OnEnable();
        item.GetComponent<RectTransform>().localPosition = new Vector3(8, -67, 0);
        item.GetComponent<Image>().color = new Color(1, 1, 1);
        fallSpeed = 5;
        creatSpeed = 2;
        damageCount = 0;
        moveRoot = 0;

        timerManager.GetInstance().cancelTimer(transform, creatTM);
        for (int i = 0; i < TMid.Length; i++)
        {
            timerManager.GetInstance().cancelTimer(transform, TMid[i]);
        }
        for (int i = 0; i < stoneRoot.Length; i++)
        {
            for (int j = 0; j < stoneRoot[i].childCount; j++)
            {
                Destroy(stoneRoot[i].GetChild(j).gameObject);
            }
        }

        // fallSpeed is a duration: stoneControl drops each stone to local y -900 over fallSpeed
        // seconds. The stages at 7, 12 and 17 s cut the spawn interval from 2 to 1.66, 1.33 and
        // 1.00, and the fall time from 5 to 4, 3 and 2. Each stage cancels the spawn timer and
        // adds it again with the new creatSpeed.
        creatTM = timerManager.GetInstance().addTimer(transform, 2, creatSpeed, creatStone);

        TMid[0] = timerManager.GetInstance().addTimer(transform, 7, (timerid, tr) => {
            creatSpeed = 1.66f;
            fallSpeed = 4.00f;
            timerManager.GetInstance().cancelTimer(transform, creatTM);
            creatTM = timerManager.GetInstance().addTimer(transform, 2, creatSpeed, creatStone);
        });

        TMid[1] = timerManager.GetInstance().addTimer(transform, 12, (timerid, tr) => {
            creatSpeed = 1.33f;
            fallSpeed = 3.00f;
            timerManager.GetInstance().cancelTimer(transform, creatTM);
            creatTM = timerManager.GetInstance().addTimer(transform, 1.66f, creatSpeed, creatStone);
        });

        TMid[2] = timerManager.GetInstance().addTimer(transform, 17, (timerid, tr) => {
            creatSpeed = 1.00f;
            fallSpeed = 2.00f;
            timerManager.GetInstance().cancelTimer(transform, creatTM);
            creatTM = timerManager.GetInstance().addTimer(transform, 1.33f, creatSpeed, creatStone);
        });

        // At endTime+2 spawning stops. After 2.5 s more, unless damageCount is exactly 3, item
        // loses its CharacterController, returns to the middle lane if it is elsewhere, slides up
        // to local y 660, and then OtherCheck runs.
        TMid[3] = timerManager.GetInstance().addTimer(transform, endTime+2, (timerid, tr) => {
            timerManager.GetInstance().cancelTimer(transform, creatTM);
            timerManager.GetInstance().addTimer(2.5f, (timerid1, tr1) => {
                if (damageCount != 3)
                {
                    Destroy(item.GetComponent<CharacterController>());
                    Sequence sq = DOTween.Sequence();

                    if (moveRoot != 0)
                    {
                        sq.Append(item.DOLocalMoveX(8, 1));
                    }
                    sq.Append(item.DOLocalMoveY(660, 1));
                    sq.AppendCallback(OtherCheck);
                }
            });
        });
    }

    private void OnDisable()
    {
        reset = true;
    }

    void click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (reset)
        {
            item.gameObject.SetActive(false);
            item.gameObject.SetActive(true);
            reset = false;
        }

        if (go.name.Equals("left"))
        {
            if (moveRoot != -1)
            {
                moveRoot --;
                // Move takes a displacement, so each press shifts item one unit sideways, subject
                // to collisions.
                item.GetComponent<CharacterController>().Move(new Vector3(-1, 0, 0));
            }
        }
        else
        {
            if (moveRoot != 1)
            {
                moveRoot ++;
                item.GetComponent<CharacterController>().Move(new Vector3(1, 0, 0));
            }
        }
    }

    /// <summary>
    /// Called by name from g29_trigger when a stone touches a trigger. Hit 1 flashes item light
    /// red, hit 2 deeper red, and hit 3 ends the game through failed.
    /// </summary>
    public void Click1(GameObject go)
    {
        Sequence sq = DOTween.Sequence();
        damageCount++;
        Debug.Log(damageCount);
        if (damageCount == 1)
        {
            sq.Append(item.GetComponent<Image>().DOColor(new Color(1, 0.7f, 0.7f), 0.3f));
            sq.Append(item.GetComponent<Image>().DOColor(new Color(1, 1, 1), 0.3f));
            sq.Append(item.GetComponent<Image>().DOColor(new Color(1, 0.7f, 0.7f), 0.3f));
        }
        else if (damageCount == 2)
        {
            sq.Append(item.GetComponent<Image>().DOColor(new Color(1, 0.4f, 0.4f), 0.3f));
            sq.Append(item.GetComponent<Image>().DOColor(new Color(1, 0.7f, 0.7f), 0.3f));
            sq.Append(item.GetComponent<Image>().DOColor(new Color(1, 0.4f, 0.4f), 0.3f));
        }
        else if (damageCount == 3)
        {
            failed();
        }
    }

    void creatStone(int timerID, object[] args)
    {
        // Integer Random.Range excludes the maximum, so each wave has 1 or 2 stones. pre starts at
        // stoneRoot.Length, a value no column index can equal, and then holds the last column, so
        // a second stone lands in a different column. For example, with three columns a first pick
        // of 1 forces the second to 0 or 2.
        int random = Random.Range(1, 3);
        int pre = stoneRoot.Length;
        for (int i = 0; i < random; i++)
        {
            int ran = Random.Range(0, stoneRoot.Length);
            while (ran == pre)
            {
                ran = Random.Range(0, stoneRoot.Length);
            }
            pre = ran;
            Transform stone = Instantiate(stoneList[Random.Range(0, stoneList.Length)], stoneRoot[pre]);
            stone.position = stoneRoot[pre].position;
            stoneControl(stone);
        }
    }

    void stoneControl(Transform stone)
    {
        Sequence sq = DOTween.Sequence();
        sq.Append(stone.DOLocalMoveY(-900, fallSpeed).SetEase(Ease.Linear));
        sq.AppendCallback(() =>
        DestroyObject(stone.gameObject)
        );
    }

    void failed()
    {
        timerManager.GetInstance().cancelTimer(transform, creatTM);
        for (int i = 0; i < TMid.Length; i++)
        {
            timerManager.GetInstance().cancelTimer(transform, TMid[i]);
        }
        // failedOpen is shown only if it has a baseGuizi. Its open state is saved only when
        // saveOpenInfoKey is non-empty.
        baseGuizi tar = failedOpen.GetComponent<baseGuizi>();
        if (tar != null)
        {
            string key = tar.saveOpenInfoKey;
            if (key != "")
            {
                SQLManager.GetInstance().ChangeOPState(key, LevelInGame, sceneInGame, true);
            }
            failedOpen.gameObject.SetActive(true);
        }
        // After 1.9 s, close tells the guiziContl on failedClosePanal to finish.
        timerManager.GetInstance().addTimer(1.9f, close, transform);
        
    }

    void close(int timerID, object userData)
    {
        failedClosePanal.GetComponent<guiziContl>().over();
    }

}
