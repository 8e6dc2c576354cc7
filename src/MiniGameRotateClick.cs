/*
 * Waits StartDelay ms, tweens the node's local rotation over Duration ms with RotateStyle easing,
 * then completes after another Duration ms.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

public class MiniGameRotateClick : MiniGameNodeClick
{
    public int StartDelay;
    public int Duration;
    public float RotateValue;
    public Ease RotateStyle;

    public override async Task NodeClick(GameObject clickedGO)
    {
        await Task.Delay(StartDelay);
        // The target adds RotateValue to the current local Z angle.
        clickedGO.transform.DOLocalRotate(
                new Vector3(clickedGO.transform.localEulerAngles.x, clickedGO.transform.localEulerAngles.y,
                    clickedGO.transform.localEulerAngles.z + RotateValue), (Duration + 0f) / 1000).SetEase(RotateStyle);
        // This second wait matches the tween length, so awaiting the click lasts until the
        // rotation ends.
        await Task.Delay(Duration);
    }
}
