/*
 * Shows a node's state by snapping its local Z rotation to that state's share of a full turn.
 */
using DG.Tweening;
using UnityEngine;

public class MiniGameSetUpNodeStateByRotation : MiniGameSetUpNodeState
{
    public override void StateSetUp(GameObject go, int state)
    {
        
        // With maxState 4, state 1 gives -90 degrees, applied at once because the duration is 0.
        go.transform.DOLocalRotate(new Vector3(0,0,-(360f/stateSetUp.maxState)*state),0, RotateMode.Fast);
    }
}
