/*
 * On completion, when ClearClickOrder is set, replaces another controller's recorded click order
 * with a new empty list.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Threading.Tasks;

public class MiniGameSetOtherController : MiniGameCompleteAction
{
    public MiniGameController gameController;
    public bool ClearClickOrder;
    public override async Task OnComplete()
    {
        if (ClearClickOrder)
        {
            gameController.ClickOrder = new List<GameObject>();
        }
    }
}
