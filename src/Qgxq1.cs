/*
 * On enable, runs the base enable logic, then stores startTalkOne as 1 in PlayerPrefs.
 */
using UnityEngine;

public class Qgxq1 : baseGuizi 
{
	void OnEnable()
	{
		base.OnEnable();
		PlayerPrefs.SetInt ("startTalkOne", 1);
	}
}
