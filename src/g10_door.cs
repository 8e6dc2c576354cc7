/*
 * g10_door is a wheel that opens after three taps. Each tap turns the wheel a further quarter and
 * slides gun1 left and gun2 right by 90. After the third turn's half-second rotation ends, the
 * wheel loses its tap handler and the puzzle reports itself solved through OtherCheck.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;


public class g10_door : baseGuizi
{
    public Transform gun1;
    public Transform gun2;
    public Transform lun;
    private int count = 0;

    private void Start()
    {
        NewEventInterface.AddOnEvent(lun, click);
    }

    private void OnEnable()
    {
        base.OnEnable();
    }

    void click(Transform go)
    {
        // The third turn is the last; taps while it is still running are ignored.
        if (count == 3)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        Sequence s = DOTween.Sequence();
        count++;
        float x1 = gun1.GetComponent<RectTransform>().anchoredPosition.x;
        float x2 = gun2.GetComponent<RectTransform>().anchoredPosition.x;

        // The angle is absolute, count times 90: taps turn the wheel to 90, 180 and 270 degrees.
        s.Append(lun.DOLocalRotate(new Vector3(0, 0, count * 90), 0.5f));
        
        gun1.DOLocalMoveX(x1 - 90, 0.5f);
        gun2.DOLocalMoveX(x2 + 90, 0.5f);
        // The callback runs after the rotation ends and reads count at that moment.
        s.AppendCallback(() =>
        {
            if (count == 3)
            {
                Destroy(lun.GetComponent<NewEventInterface>());
                OtherCheck();
            }
        });
    }

}
