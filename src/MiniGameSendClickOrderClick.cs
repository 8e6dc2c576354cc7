/*
 * Appends each clicked node to gameController.ClickOrder, recording clicks in order with repeats,
 * and needs that list to exist beforehand.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

public class MiniGameSendClickOrderClick : MiniGameNodeClick
{

    public MiniGameController gameController;

    public override async Task NodeClick(GameObject clickedGO)
    {
        gameController.ClickOrder.Add(clickedGO);
    }
}
