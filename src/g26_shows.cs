/*
 * Three buttons each switch the game to a page, turn the pressed button a quarter turn, and show
 * only the panel in shows whose index matches that button. The index registered for each button in
 * Start drives all three effects.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g26_shows : baseGuizi {
    
    public Transform[] btns;
    public Transform[] shows;

    void Start () {
        
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
            OtherCheck();
        }

    }
    /// <summary>
    /// Quarter-turn count for each button index. The array has three entries, so only indices 0 to
    /// 2 are used.
    /// </summary>
    private int[] rotate = new int[3];
    private void click(Transform go, object[] obj)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        int root = (int)obj[0];

        if (root == 0)
        {
            GameManager.GetInstance().changeCurPage(2);
        }
        else if (root == 1)
        {
            GameManager.GetInstance().changeCurPage(3);
        }
        else if (root == 2)
        {
            GameManager.GetInstance().changeCurPage(4);
        }

        // The count wraps after the fourth press. At 3 it resets to 0 and the button tweens back
        // to 0 degrees; otherwise, for example, a count of 1 becomes 2 and the target angle is 180
        // degrees.
        if (rotate[root] == 3)
        {
            rotate[root] = 0;
            go.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
        }
        else
        {
            rotate[root] ++;
            go.DOLocalRotate(new Vector3(0, 0, 90*(rotate[root])), 0.5f);
        }

        for (int i = 0; i < shows.Length; i++)
        {
            if (i == root)
            {
                shows[i].gameObject.SetActive(true);
            }
            else
            {
                shows[i].gameObject.SetActive(false);
            }
        }
    }
}
