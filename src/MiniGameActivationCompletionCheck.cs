/*
 * Passes when the active state of each node's child named "Activation" matches Activations in node
 * order; a node without that child counts as inactive.
 */
using UnityEngine;

using System.Linq;

public class MiniGameActivationCompletionCheck : MiniGameCompletionCheck
{
    public bool[] Activations;

    public override bool Check(MiniGameController controller)
    {
        return Activations.SequenceEqual(controller.Nodes.Select(n =>
        {
            Transform activationGO = n.transform.Find("Activation");
            return activationGO && activationGO.gameObject.activeSelf;
        }));
    }
}
