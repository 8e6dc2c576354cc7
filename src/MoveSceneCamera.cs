/*
 * When enabled and GetCanOp allows, tweens startGo to endGo's position over time seconds, calling
 * onOpen when the tween is killed.
 */
using UnityEngine;
using DG.Tweening;

public class MoveSceneCamera : baseGuizi 
{
	public Transform startGo;
	public Transform endGo;
	public float time;
	void OnEnable()
	{
		if (GetCanOp ()) {
			startGo.DOMove (endGo.position, time).OnKill (onOpen);
		}
	}
}
