/*
 * Each click increments the clicked node's state in the StateDic of the MiniGameNodeStateSetUp on
 * the same object, wrapping at maxState, and throws if that component is absent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;


    public class MiniGameIncreaseNodeStateClick : MiniGameNodeClick
    {
        public MiniGameNodeStateSetUp stateSetUp
        {
            get { return GetComponent<MiniGameNodeStateSetUp>(); }
        }

        public override async Task NodeClick(GameObject clickedGO)
        {
            if (stateSetUp)
            {
                Dictionary<GameObject, int> SD = stateSetUp.StateDic;
                // With maxState 4, state 1 becomes 2 and state 3 becomes 0; the node must already
                // have an entry, or reading the indexer throws KeyNotFoundException.
                SD[clickedGO] = SD[clickedGO] == stateSetUp.maxState - 1 ? 0 : SD[clickedGO] + 1;
            }
            else
            {
                throw new Exception("找不到MiniGameNodeStateSetUp");
            }
        }
    }
