/*
 * Base for node state appliers: Awake subscribes StateSetUp to the SetUpNodeState event of the
 * MiniGameNodeStateSetUp on the same object, and throws when that component is missing.
 */
using UnityEngine;

public abstract class MiniGameSetUpNodeState : MonoBehaviour
{
    public MiniGameNodeStateSetUp stateSetUp => transform.GetComponent<MiniGameNodeStateSetUp>();
    private void Awake()
    {
        if (stateSetUp)
        {
            stateSetUp.SetUpNodeState += StateSetUp;
        }
        else
        {
            throw new System.Exception("找不到MiniGameNodeStateSetUp");
        }
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="go">要设置的节点</param>
    /// <param name="state">节点状态序号</param>
    public abstract void StateSetUp(GameObject go, int state);
}
