/*
 * A sequence-entry puzzle in which four buttons spin all the time. Pressing the buttons in the
 * order held in answer, compared with each button's name read as an int, stops them and finishes
 * the puzzle. Start registers click on every button and builds the looping spins through
 * control(0). click then moves count forward or resets it. After a full correct run, all four
 * spins are halted and OtherCheck is called. control(0) must run before any other control call,
 * because the other branches use s1 to s4.
 */
using DG.Tweening;
using UnityEngine;

public class g13_famen : baseGuizi {

    public Transform[] btns;
    public int[] answer;
    private int count;

    private Sequence s1;
    private Sequence s2;
    private Sequence s3;
    private Sequence s4;

    private void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
        control(0);
    }

    private void click(Transform go)
    {
        // Once the whole sequence is in, further presses are ignored.
        if (count == answer.Length)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // int.Parse throws a FormatException if a button's name is not an integer. The parsed name
        // is both the entered value and the control branch to run, so a button named "2" freezes
        // s2 and turns btns[1] back to zero.
        if (answer[count] == int.Parse(go.name))
        {
            count++;
            control(int.Parse(go.name));
        }
        else
        {
            // A wrong press restarts the whole entry. count returns to 0, and control(-1) sets
            // every sequence's timeScale back to 1, so spins frozen by earlier correct presses
            // resume.
            count = 0;
            control(-1);
        }
        if (count == answer.Length)
        {
            // All four spins are frozen and turned back to zero here, whichever names the answer
            // used.
            control(1);
            control(2);
            control(3);
            control(4);
            OtherCheck();
        }
    }
    private void control(int which)
    {
        if (which == 0)
        {
            // Each sequence is two linear half-turns, to 180 and then to 359, restarted forever.
            // The durations 0.5, 0.3, 0.4 and 0.5 give full turns of 1, 0.6, 0.8 and 1 second.
            s1 = DOTween.Sequence();
            s2 = DOTween.Sequence();
            s3 = DOTween.Sequence();
            s4 = DOTween.Sequence();
            s1.Append(btns[0].DORotate(new Vector3(0, 0, 180), 0.5f).SetEase(Ease.Linear));
            s1.Append(btns[0].DORotate(new Vector3(0, 0, 359), 0.5f).SetEase(Ease.Linear));
            s1.SetLoops(-1, LoopType.Restart);

            s2.Append(btns[1].DORotate(new Vector3(0, 0, 180), 0.3f).SetEase(Ease.Linear));
            s2.Append(btns[1].DORotate(new Vector3(0, 0, 359), 0.3f).SetEase(Ease.Linear));
            s2.SetLoops(-1, LoopType.Restart);

            s3.Append(btns[2].DORotate(new Vector3(0, 0, 180), 0.4f).SetEase(Ease.Linear));
            s3.Append(btns[2].DORotate(new Vector3(0, 0, 359), 0.4f).SetEase(Ease.Linear));
            s3.SetLoops(-1, LoopType.Restart);

            s4.Append(btns[3].DORotate(new Vector3(0, 0, 180), 0.5f).SetEase(Ease.Linear));
            s4.Append(btns[3].DORotate(new Vector3(0, 0, 359), 0.5f).SetEase(Ease.Linear));
            s4.SetLoops(-1, LoopType.Restart);
        }
        else if (which == -1)
        {
            s1.timeScale = 1;
            s2.timeScale = 1;
            s3.timeScale = 1;
            s4.timeScale = 1;
        }
        else if(which == 1)
        {
            // A timeScale of 0 pauses the looping sequence without killing it, so control(-1) can
            // resume it. The separate 0.5 s tween then turns the button back to z = 0.
            s1.timeScale = 0;
            btns[0].DORotate(new Vector3(0, 0, 0), 0.5f);
        }
        else if (which == 2)
        {
            s2.timeScale = 0;
            btns[1].DORotate(new Vector3(0, 0, 0), 0.5f);
        }
        else if (which == 3)
        {
            s3.timeScale = 0;
            btns[2].DORotate(new Vector3(0, 0, 0), 0.5f);
        }
        else if (which == 4)
        {
            s4.timeScale = 0;
            btns[3].DORotate(new Vector3(0, 0, 0), 0.5f);
        }
    }
}
