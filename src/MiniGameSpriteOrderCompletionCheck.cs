/*
 * Passes when the nodes' UI Image sprites, in Nodes order, equal CorrectSpritesOrder exactly,
 * compared by reference.
 */
using UnityEngine;

using System.Linq;

/// <summary>
/// 各节点图片完成排序
/// </summary>
public class MiniGameSpriteOrderCompletionCheck : MiniGameCompletionCheck
{
    public Sprite[] CorrectSpritesOrder;

    public override bool Check(MiniGameController controller)
    {
        return CorrectSpritesOrder.SequenceEqual(controller.Nodes.Select(n => n.GetComponent<UnityEngine.UI.Image>().sprite));
    }
}
