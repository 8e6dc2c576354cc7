/*
 * Passes when the activeSelf of each object in GameObjects matches Activations in order; arrays of
 * different lengths never match.
 */
using UnityEngine;

using System.Linq;

/// <summary>
/// 激活效果完成
/// </summary>
public class MiniGameGOActivationCompletionCheck : MiniGameCompletionCheck
{
    public GameObject[] GameObjects;
    public bool[] Activations;

    public override bool Check(MiniGameController controller)
    {
        return GameObjects.Select(n => n.activeSelf).SequenceEqual(Activations);
    }
}
