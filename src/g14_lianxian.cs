/*
 * A rotation puzzle. Each button turns its shows element a further 90 degrees clockwise, cycling
 * that slot's state in value from 0 to 3. check compares every state with answer. There, -1
 * accepts any state, -2 accepts 0 or 2, and -3 accepts 1 or 3, for pieces that look the same after
 * a half turn. When every entry passes and GetCanOp allows, isover blocks further turns and
 * OtherCheck runs.
 */
using DG.Tweening;
using UnityEngine;

public class g14_lianxian : baseGuizi {

    public Transform[] btns;
    public Transform[] shows;
    public int[] defaultValue;
    public int[] answer;
    private int[] value;

    private bool isover;

    private void Start()
    {
        value = new int[answer.Length];
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
        OnEnable();
    }
    private void OnEnable()
    {
        base.OnEnable();
        // This replaces the array made in Start with a fixed 12 entries and reloads defaultValue,
        // so answer must not be longer than 12.
        value = new int[12];
        for (int i = 0; i < defaultValue.Length; i++)
        {
            // The state times -90 gives the angle, so state 1 is a quarter turn clockwise and
            // state 3 is -270.
            shows[i].localRotation = Quaternion.Euler(0, 0, defaultValue[i]*(-90));
            value[i] = defaultValue[i];
        }
    }

    private void click(Transform go, object[] obj)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if(isover)
        {
            return;
        }
        int id = (int)obj[0];
        if(value[id] == 3)
        {
            // Wrapping from 3 back to 0 tweens to 0 degrees, not to -360.
            value[id] = 0;
            shows[id].DORotate(new Vector3(0, 0, 0), 0.5f);
        }
        else
        {
            value[id]++;
            shows[id].DORotate(new Vector3(0, 0, value[id] * (-90)), 0.5f);
        }
        check();
    }

    private void check()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            if (answer[i] != -1)
            {
                if (answer[i] == -2 && (value[i] == 0 || value[i] == 2))
                {
                    continue;
                }
                else if (answer[i] == -3 && (value[i] == 1 || value[i] == 3))
                {
                    continue;
                }
                else if (answer[i] != value[i])
                {
                    Debug.Log(value[3]);
                    return;
                }
            }
        }
        if (GetCanOp())
        {
            isover = true;
            OtherCheck();
        }
    }
}
