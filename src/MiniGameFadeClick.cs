/*
 * On a node click, waits StartDelay milliseconds, then tweens the node's Image alpha to
 * TargetValue with DOTween and waits out the fade's Duration in milliseconds.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Threading.Tasks;
using DG.Tweening;
using System;
/// <summary>
/// 点击某个节点后将其透明度渐变到目标值
/// </summary>
public class MiniGameFadeClick : MiniGameNodeClick
{
    public int StartDelay;
    public int Duration;
    public float TargetValue;

    public Ease FadeStyle;
    /// <summary>
    /// 延迟后渐变已点击节点的透明度
    /// </summary>
    /// <param name="clickedGO">已点击节点</param>
    /// <returns></returns>
    public override async Task NodeClick(GameObject clickedGO)
    {
        await Task.Delay(StartDelay);
        // DOTween takes seconds, so Duration is divided by 1000; for example, Duration 500 gives a
        // 0.5 second fade.
        clickedGO.GetComponent<Image>().DOFade(TargetValue, Duration / 1000.0f).SetEase(FadeStyle);
        await Task.Delay(Duration);
    }
}
