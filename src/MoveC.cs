/*
 * On enable, sends MoveScene(xPos) to the global object named sceneName, then calls onOpen if
 * GetCanOp allows; nothing happens when no object is found.
 */
using UnityEngine;

public class MoveC : baseGuizi 
{
	public float xPos;
	public string sceneName;

	void OnEnable()
	{
		GameObject go = gameSceneManager.instance.FindGlobalOBJ (sceneName);
		if (null != go) {
			go.SendMessage ("MoveScene",xPos);
			if (GetCanOp ()) {
				onOpen ();
			}
		}
	}
	
}
