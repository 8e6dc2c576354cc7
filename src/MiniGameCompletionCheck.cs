/*
 * Base for completion conditions: Awake adds each subclass's Check to the controller's completion
 * checks. The controller combines them with All or Any according to NeedAllComplete, and Awake
 * throws when no controller is on the same object.
 */
using UnityEngine;


/// <summary>
/// 小游戏过关条件
/// </summary>
public abstract class MiniGameCompletionCheck : MonoBehaviour
{
    public void Awake()
    {
        MiniGameController controller = transform.GetComponent<MiniGameController>();
        if (controller)
        {
            controller.MiniGameCompletionChecks.Add(Check);
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }

    /// <summary>
    /// 设置过关条件
    /// </summary>
    /// <param name="controller"></param>
    /// <returns></returns>
    public abstract bool Check(MiniGameController controller);
}
