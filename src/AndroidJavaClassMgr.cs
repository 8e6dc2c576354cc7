/*
 * Lazily creates one shared instance. On first access, it looks up the Unity player's current
 * Android activity and keeps it for later plugin calls.
 */
using UnityEngine;
public class AndroidJavaClassMgr
{
	private static AndroidJavaClassMgr m_Instance;
	public static AndroidJavaClassMgr Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new AndroidJavaClassMgr();
				m_Instance.InitAndroidClass();
			}
			return m_Instance;
		}

	}
	private AndroidJavaClass unityPlayer;
	private AndroidJavaObject currentActivity;

	/// <summary>
	/// Runs once, from the Instance getter. The activity is read at that moment and never refreshed
	/// afterwards.
	/// </summary>
	private void InitAndroidClass()
	{
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	public AndroidJavaObject GetCurrentActivity()
	{
		return currentActivity;
	}
}
