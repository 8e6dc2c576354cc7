/*
 * Static bridge to a Java ad class. Off Android, each method returns at once, and readiness checks
 * return false. On Android, each method forwards by name to a static Java method. The Java class
 * handle is resolved once, in the static constructor. initTTArg is the only call that passes the
 * current activity and the ad ids; the Load methods make no Java call at all.
 */
using UnityEngine;

public class TTAD_Android : MonoBehaviour
{

    private static AndroidJavaClass androidCall;

    /// <summary>
    /// Runs once, on first use of the class. Off Android, androidCall stays null, which is why
    /// every method repeats the platform check before touching it.
    /// </summary>
    static TTAD_Android()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        AndroidJavaObject jo = AndroidJavaClassMgr.Instance.GetCurrentActivity();

        androidCall = new AndroidJavaClass("com.norvario.toutiaoad.TT_AD");
    }

	public static void initTTArg(string APP_ID,string BannerCodeID, 
		string CubeCodeID, string InterteristalCodeID, 
		string FullScreenVideoCodeID, string RewardVideoCodeID, 
		string APP_Name)
	{
        if (Application.platform != RuntimePlatform.Android)
			return;
        var jo = AndroidJavaClassMgr.Instance.GetCurrentActivity();
		// Arguments are passed by position, so their order must match the Java init method:
		// activity, app id, banner, cube, interstitial, full-screen and reward ids, then app name.
		androidCall.CallStatic("init", jo, APP_ID, BannerCodeID, CubeCodeID, InterteristalCodeID, FullScreenVideoCodeID, RewardVideoCodeID, APP_Name);
	}
	public static void LoadRewardAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
    }

	public static void ShowRewardAd(){
        if (Application.platform != RuntimePlatform.Android)
            return;
        AndroidJavaObject jo = AndroidJavaClassMgr.Instance.GetCurrentActivity();
        androidCall.CallStatic("showRewardAd");
    }
	/// <summary>
	/// Returns false off Android. On Android, the result comes straight from the Java
	/// IsRewardAdReady method, whose name differs from this wrapper's.
	/// </summary>
	public static bool IsRewardAdLoadReady(){
		bool value=false;
        if (Application.platform != RuntimePlatform.Android)
            return value;
		value=androidCall.CallStatic<bool> ("IsRewardAdReady");
		return value;
	}

	//banner
	public static void LoadBannerAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
    }

	/// <summary>
	/// TTADS calls this only after IsBannerLoadReady returns true.
	/// </summary>
	public static void ShowBannerAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("showBannerAd");
    }
	public static void HideBannerAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("hideBannerAd");
    }


	//插屏
	public static void LoadInterteristalAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
    }

	public static void ShowIntertertalAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
        // The Java method names keep the Interteristal spelling. Correcting the string here would
        // break the by-name lookup.
        androidCall.CallStatic("showInterteristalAd");
    }
    public static void ShowIntertertalAd2()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        // This is a separate Java entry point from showInterteristalAd. TTADS uses this one,
        // paired with IsInterstitialLoadReady2.
        androidCall.CallStatic("showInterteristalAd2");
    }



    //全屏
    public static void showFullScreenVideoAd(){
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("showFullScreenVideoAd");
    }


	//Feedist信息流广告
	public static void LoadCubeAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
    }

	public static void ShowCubeAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("showCubeAd");
    }
	public static void HideCubeAd()
	{
        if (Application.platform != RuntimePlatform.Android)
            return;
        androidCall.CallStatic("hideCubeAd");
    }

	//banner
	public static bool IsBannerLoadReady()
	{
		bool value=false;
        if (Application.platform != RuntimePlatform.Android)
            return value;
		value=androidCall.CallStatic<bool> ("IsBannerLoadReady");
		return value;
	}
	public static bool IsInterstitialLoadReady()
	{
		bool value=false;
        if (Application.platform != RuntimePlatform.Android)
            return value;
		value=androidCall.CallStatic<bool> ("IsInterstitialLoadReady");
		return value;
	}
    public static bool IsInterstitialLoadReady2()
    {
        bool value = false;
        if (Application.platform != RuntimePlatform.Android)
            return value;
        value = androidCall.CallStatic<bool>("IsInterstitialLoadReady2");
        return value;
    }
    /// <summary>
    /// Like the other checks, the value comes from a Java method of the same name, and is false off
    /// Android.
    /// </summary>
    public static bool IsCubeAdLoadReady()
	{
		bool value=false;
        if (Application.platform != RuntimePlatform.Android)
            return value;
		value=androidCall.CallStatic<bool> ("IsCubeAdLoadReady");
		return value;
	}
}
