/*
 * A rotary dial. Dragging pan turns it by the signed angle swept around its screen position.
 * Releasing it springs it back to 0 and turns the release angle into a digit from 1 to 7, written
 * into the next empty shows text. value gathers the digits, and check compares them with answer
 * once they are as long. isStart marks the first drag event of a gesture, and isEnd blocks
 * dragging while the return tween runs. OnEnable resets all of this.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class g13_zhuanpan : baseGuizi {

    public Camera camera;
    public Transform pan;
    public Transform[] shows;
    public string answer;
    private string value;

    private bool isStart = true;
    private bool isEnd = true;

    private Vector3 startPos;
    private Vector3 nowPos;
    private float rotate;

    private void Start()
    {
        NewEventInterface.AddOnEvent(pan, drag, "onDrag");
        NewEventInterface.AddOnEvent(pan, onEndDrag, "onEndDrag");
        camera = GameObject.FindObjectOfType<Camera>();
    }
    private void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < shows.Length; i++)
        {
            shows[i].GetComponent<Text>().text = "";
        }
        value = "";
        isStart = true;
        isEnd = true;
        rotate = 0;
        pan.localRotation = Quaternion.Euler(0, 0, 0);
    }
    private void drag(Transform go)
    {
        if (isEnd == false)
        {
            return;
        }
        if (isStart)
        {
            startPos = Input.mousePosition;
            isStart = false;
        }
        nowPos = Input.mousePosition;
        // dis is the pan's centre in screen coordinates, so both mouse positions become vectors
        // from the centre before their angle is measured.
        Vector3 dis = camera.WorldToScreenPoint(go.position);
        // As an example, start (100,0) and now (0,100) relative to the centre give a cross z of
        // 10000. VectorAngle returns -90, so rotate is 90, a counterclockwise quarter turn that
        // matches Unity's positive z.
        rotate = -VectorAngle(startPos - dis, nowPos - dis);
        go.localRotation = Quaternion.Euler(0, 0, rotate);
    }

    private void onEndDrag(Transform go)
    {
        if (isEnd == false)
        {
            return;
        }
        isEnd = false;
        Sequence s = DOTween.Sequence();
        isStart = true;
        int getRoot = 0;
        // The angle is sorted into 45-degree sectors using the boundaries written below.
        // Counterclockwise turns give 1 to 3, about 180 either way gives 4, and clockwise turns
        // give 5 to 7. Within 22.5 degrees of rest, getRoot stays 0 and no digit is added.
        if (rotate > 22.5 && rotate <= 67.5)
        {
            getRoot = 1;
        }
        else if (rotate > 67.5 && rotate <= 111.5)
        {
            getRoot = 2;
        }
        else if(rotate > 111.5 && rotate <= 156.5)
        {
            getRoot = 3;
        }
        else if (rotate > 156.5 || rotate <= -156.5)
        {
            getRoot = 4;
        }
        else if (rotate > -156.5 && rotate <= -111.5)
        {
            getRoot = 5;
        }
        else if (rotate > -111.5 && rotate <= -67.5)
        {
            getRoot = 6;
        }
        else if (rotate > -67.5 && rotate <= -22.5)
        {
            getRoot = 7;
        }
        s.Append(pan.DOLocalRotate(new Vector3(0, 0, 0), 0.5f));
        // The callback runs after the 0.5 s return and re-enables dragging. If every shows text is
        // already filled, the digit is dropped.
        s.AppendCallback(delegate {
            isEnd = true;
            if (getRoot > 0)
            {
                for (int i = 0; i < shows.Length; i++)
                {
                    if (shows[i].GetComponent<Text>().text.Equals(""))
                    {
                        shows[i].GetComponent<Text>().text = getRoot + "";
                        value += getRoot;
                        check();
                        break;
                    }
                }
            }
        });
    }

    private float VectorAngle(Vector3 from, Vector3 to)
    {
        Vector3 cross = Vector3.Cross(from, to);
        float angle = Vector2.Angle(from,to);
        // Vector2.Angle is unsigned, from 0 to 180, and uses only x and y. The sign comes from the
        // cross product's z, so rotate stays within -180 to 180.
        return cross.z > 0 ? -angle : angle;
    }

    private void check()
    {
        if (value.Length == answer.Length)
        {
            // A full-length entry is cleared when it is wrong, and also when it is right but
            // GetCanOp returns false.
            if (value.Equals(answer) && GetCanOp())
            {
                OtherCheck();
            }
            else
            {
                for (int i = 0; i < shows.Length; i++)
                {
                    shows[i].GetComponent<Text>().text = "";
                }
                value = "";
            }
        }
    }
}
