/*
 * Replaces the controller's ClickOrder with a new empty list at setup.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameClearClickOrderSetUp : MiniGameSetUp
{
    public override void SetUp()
    {
        controller.ClickOrder = new List<GameObject>();
    }
}
