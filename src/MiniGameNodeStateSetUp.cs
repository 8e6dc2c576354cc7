/*
 * Gives every controller node an initial state in StateDic, either drawn at random from 0 to
 * maxState - 1 or taken from NodeStates by node index. It raises SetUpNodeState with each node and
 * its state so that listeners can display it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class MiniGameNodeStateSetUp : MiniGameSetUp
{
    public int maxState;
    public bool RandomizeNodeStates;
    /// <summary>
    /// This is read only when RandomizeNodeStates is false, and it needs one entry per node, in the
    /// order of controller.Nodes.
    /// </summary>
    public int[] NodeStates;

    public Dictionary<GameObject, int> StateDic = new Dictionary<GameObject, int>();

    public event Action<GameObject, int> SetUpNodeState;

    public override void SetUp()
    {
        System.Random rdm = new System.Random();

        for (int i = 0; i < controller.Nodes.Length; i++)
        {
            if (RandomizeNodeStates)
            {
                int state = rdm.Next(maxState);
                // A second SetUp replaces the node's earlier state.
                StateDic[controller.Nodes[i]] = state;
                SetUpNodeState?.Invoke(controller.Nodes[i], state);
            }
            else
            {
                StateDic[controller.Nodes[i]] = NodeStates[i];
                SetUpNodeState?.Invoke(controller.Nodes[i], NodeStates[i]);
            }
        }
    }
}
