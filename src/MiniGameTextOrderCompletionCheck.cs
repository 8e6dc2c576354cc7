/*
 * Passes when each node's UI Text, in Nodes order, equals the matching entry of CorrectTextsOrder
 * by ordinal string comparison.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// 各节点文字顺序完成排序
/// </summary>
public class MiniGameTextOrderCompletionCheck : MiniGameCompletionCheck
{
    public string[] CorrectTextsOrder;

    public override bool Check(MiniGameController controller)
    {
        return CorrectTextsOrder.SequenceEqual(controller.Nodes.Select(n => n.GetComponent<UnityEngine.UI.Text>().text));
    }
}
