/*
 * Passes when the state stored for each node in StateDic of the MiniGameNodeStateSetUp on the same
 * object equals CorrectState in node order. It throws when that component is absent.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 每个节点依据自己的状态定位正确
/// </summary>
public class MiniGameNodeStatesCompletionCheck : MiniGameCompletionCheck
{
    public MiniGameNodeStateSetUp stateSetUp => transform.GetComponent<MiniGameNodeStateSetUp>();
    public int[] CorrectState;

    public override bool Check(MiniGameController controller)
    {
        if (stateSetUp)
        {
            Dictionary<GameObject, int> dic = stateSetUp.StateDic;

            // A node missing from StateDic makes the lookup throw KeyNotFoundException.
            return controller.Nodes.Select(n => dic[n]).SequenceEqual(CorrectState);
        }
        else
        {
            throw new System.Exception("找不到MiniGameNodeStateSetUp");
        }
    }
}
