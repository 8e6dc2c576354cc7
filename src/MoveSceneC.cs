/*
 * MoveScene tweens the View/Content child to local x xpos over one second; Start must have found
 * it first.
 */
using UnityEngine;
using DG.Tweening;

public class MoveSceneC : MonoBehaviour {

	private Transform content;

	void Start () 
	{
		content = transform.Find ("View/Content");
	}

	public void MoveScene(float xpos)
	{
		content.DOLocalMoveX (xpos,1f);
	}

}
