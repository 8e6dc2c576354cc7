/*
 * Pairs clicks. The first click stores a node, and a second click on a different node awaits
 * SwapBehavior with the new node and then the stored one before clearing the selection. Clicking
 * the stored node again just clears the selection.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class MiniGameSwapClick : MiniGameNodeClick
{
    private GameObject selectedGO;

    public event Func<GameObject, GameObject, Task> SwapBehavior;

    public override async Task NodeClick(GameObject clickedGO)
    {
        if (selectedGO)
        {
            if (clickedGO != selectedGO)
            {
                await SwapBehavior(clickedGO, selectedGO);
            }

            selectedGO = null;
        }
        else
        {
            selectedGO = clickedGO;
        }
    }
}
