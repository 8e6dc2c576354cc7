/*
 * Completion check with the same rule as the selected-item click check: done while the currently
 * selected object's name is in ItemNames, regardless of controller state.
 */
using System;
using System.Linq;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;

public class MiniGameSelectedItemCompletionCheck : MiniGameCompletionCheck
{
    public string[] ItemNames;
    public override bool Check(MiniGameController controller)
    {
        // Names must match exactly, since List.Contains compares whole strings case-sensitively.
        if (gameSceneManager.instance.GetSelectOBJ() && ItemNames.ToList().Contains(gameSceneManager.instance.GetSelectOBJ().name)) 
        {
            return true;
        }
        return false;
    }
}
