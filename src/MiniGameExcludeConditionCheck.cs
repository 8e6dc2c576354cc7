/*
 * Passes only when none of the listed controllers is complete; an empty Controllers array passes.
 */
using UnityEngine;
using System.Linq;
/// <summary>
/// 排斥过关
/// </summary>
public class MiniGameExcludeConditionCheck : MiniGameCompletionCheck
{
    [SerializeField] MiniGameController[] Controllers;
    public override bool Check(MiniGameController controller)
    {
        return Controllers.All(n => n.IsComplete == false);
    }
}
