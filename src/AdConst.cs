/*
 * Holds the static ad settings that TTAdsMgr.Init reads and passes, in this order, to the Android
 * plugin's init call: app id, banner, cube, interstitial, full-screen and reward ids, and app
 * name.
 */
using UnityEngine;

public class AdConst
{

    public static string TT_AdId =  "YOUR_TT_APP_ID";

    public static string TT_BannerCodeID =  "YOUR_TT_BANNER_CODE_ID";

    public static string TT_CubeCodeID = ""; 

    public static string TT_InterteristalCodeID = "YOUR_TT_INTERSTITIAL_CODE_ID";


    public static string TT_FullScreenVideoCodeID = "YOUR_TT_INTERSTITIAL_CODE_ID";

    public static string TT_RewardVideoCodeID =  "YOUR_TT_REWARD_VIDEO_CODE_ID";

    public static string TT_AppName = "潜艇游戏_android";
}
