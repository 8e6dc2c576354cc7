/*
 * Waits StartDelay ms, tweens the node's local position by (MoveX, MoveY) over Duration ms with
 * MoveStyle easing, then completes after a further Duration ms.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

public class MiniGameMoveClick : MiniGameNodeClick
{
    public float MoveX;
    public float MoveY;
    public int StartDelay;
    public int Duration;
    public Ease MoveStyle;

    public override async Task NodeClick(GameObject clickedGO)
    {
        await Task.Delay(StartDelay);
        // Duration is converted from milliseconds to seconds, and the Vector2 target sets local z
        // to 0.
        clickedGO.transform.DOLocalMove(
            new Vector2(clickedGO.transform.localPosition.x + MoveX, clickedGO.transform.localPosition.y + MoveY),
            (Duration + 0f) / 1000).SetEase(MoveStyle);
        await Task.Delay(Duration);
    }
}
