/*
 * Exposes native functions linked into the iOS app binary, so C# code can initialize, load, show
 * and check the readiness of a reward ad.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class TTAD_IOS
{
    [DllImport ("__Internal")] public static extern void initTTArg(string APP_ID, string Code_ID, string APP_Name);

    [DllImport ("__Internal")] public static extern void LoadRewardAd();

    [DllImport ("__Internal")] public static extern void ShowRewardAd();

    [DllImport ("__Internal")] public static extern bool IsRewardAdLoadReady();
}
