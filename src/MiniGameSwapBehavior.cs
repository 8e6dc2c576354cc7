/*
 * Base for swap rules: Awake subscribes Swap to the SwapBehavior event of the MiniGameSwapClick on
 * the same object, and throws when none is present. Each subclass decides how two clicked nodes
 * exchange content.
 */
using UnityEngine;

using System.Threading.Tasks;
using System;
using DG.Tweening;

/// <summary>
/// 小游戏交换规则,挂到swapClick上
/// </summary>
public abstract class MiniGameSwapBehavior : MonoBehaviour
{
    public MiniGameSwapClick swapClick => transform.GetComponent<MiniGameSwapClick>();

    public void Awake()
    {
        if (swapClick)
        {
            swapClick.SwapBehavior += Swap;
        }
        else
        {
            throw new Exception("找不到MiniGameSwapClick");
        }
    }

    /// <summary>
    /// 若两次点击满足交换条件，交换两节点之间的位置或内容
    /// </summary>
    /// <param name="go1">首次点击节点</param>
    /// <param name="go2">再次点击节点</param>
    /// <returns></returns>
    public abstract Task Swap(GameObject go1, GameObject go2);
}
