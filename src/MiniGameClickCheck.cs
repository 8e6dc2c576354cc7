/*
 * Base for click rules: in Awake each subclass adds its Check to the controller's click checks.
 * The controller accepts a node click only when every registered check returns true, and Awake
 * throws when no controller is on the same object.
 */
using UnityEngine;


/// <summary>
/// 点击节点的约束条件
/// </summary>
public abstract class MiniGameClickCheck : MonoBehaviour
{
    public MiniGameController controller => transform.GetComponent<MiniGameController>();

    public void Awake()
    {
        if (controller)
        {
            controller.MiniGameClickChecks.Add(Check);
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }

    /// <summary>
    /// 判断点击是否合法
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public abstract bool Check(GameObject go);
}
