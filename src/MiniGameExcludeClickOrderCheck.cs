/*
 * Completion check that passes once checkController's clicks stray from another check's
 * CorrectOrder, so it flags a wrong sequence; the controller passed in is not read.
 */
using System;
using System.Linq;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;

public class MiniGameExcludeClickOrderCheck : MiniGameCompletionCheck
{
    public MiniGameClickOrderCompletionCheck order;

    public MiniGameController checkController;

    public override bool Check(MiniGameController controller)
    {
        // More clicks than the correct order holds is already a deviation, and this keeps the
        // index loop below inside CorrectOrder.
        if (order.CorrectOrder.Length < checkController.ClickOrder.Count) return true;

        for (int i = 0; i < checkController.ClickOrder.Count; i++)
        {
            if (checkController.ClickOrder[i] != order.CorrectOrder[i])
                return true;
        }
        // The clicks so far form a prefix of the correct order, including when none have been
        // made.
        return false;
    }
}
