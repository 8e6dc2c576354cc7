/*
 * Base for completion effects: Awake subscribes OnComplete to the controller's CompleteAction
 * event. Whenever the completion conditions pass, the controller starts every subscriber's task
 * and awaits them all together.
 */
using UnityEngine;

using System.Threading.Tasks;

/// <summary>
/// 小游戏结束时触发的事件
/// </summary>
public abstract class MiniGameCompleteAction : MonoBehaviour
{
    public MiniGameController controller => transform.GetComponent<MiniGameController>();
    public void Awake()
    {
        if (controller)
        {
            controller.CompleteAction += OnComplete;
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }
    /// <summary>
    /// 过关时触发的事件
    /// </summary>
    /// <returns></returns>
    public abstract Task OnComplete();
}
