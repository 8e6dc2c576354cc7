/*
 * Completion check that passes only when the controller's recorded clicks equal CorrectOrder
 * exactly: same objects, same order, same length.
 */
using System;
using System.Linq;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;

public class MiniGameClickOrderCompletionCheck : MiniGameCompletionCheck
{
    public GameObject[] CorrectOrder;
    public override bool Check(MiniGameController controller)
    {
        return CorrectOrder.SequenceEqual(controller.ClickOrder);
    }
}
