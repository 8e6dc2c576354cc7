/*
 * Gives the Image on every node of the controller the same serialized alpha threshold, so raycasts
 * skip pixels more transparent than it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameAlphaHitTestMinimumThresholdSetUp : MiniGameSetUp {

    public float alphaHitTestMinimumThreshold;

    public override void SetUp()
    {
        foreach (GameObject node in controller.Nodes)
        {
            node.GetComponent<Image>().alphaHitTestMinimumThreshold = alphaHitTestMinimumThreshold;
        }
    }
}
