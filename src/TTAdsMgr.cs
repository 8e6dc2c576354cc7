/*
 * Singleton MonoBehaviour that sends the AdConst ids to the Android bridge when it starts. After
 * that, it forwards show and readiness calls to TTAD_Android. The private methods with a string
 * argument ignore that string. They raise the public callback actions or set IsInitOk.
 */
using UnityEngine;
using System;
public class TTAdsMgr : MonoBehaviour
{
    static TTAdsMgr m_Instance;
    /// <summary>
    /// Raised by RewardCallBack. TTADS subscribes so that true becomes a finished ad result.
    /// </summary>
    public Action<bool> OnAdRewarded;//奖励广告回调
    public Action OnInterestitialClose;//插页广告回调
    public bool IsInitOk;

    /// <summary>
    /// Creates the object on the first call and caches the component. Start, and so Init, runs on a
    /// later frame, not inside this call.
    /// </summary>
    public static TTAdsMgr GetInstance()
    {
        if (m_Instance == null)
        {

            GameObject go = new GameObject("TTAdsMgr");
            go.AddComponent<TTAdsMgr>();
            // Keeping the object across scene loads keeps the singleton and its subscribers valid
            // after a scene change.
            DontDestroyOnLoad(go);
            m_Instance = go.GetComponent<TTAdsMgr>();
        }
        return m_Instance;
    }
    private void Start()
    {
        Init();
    }
    public void Init()
    {
        string APP_ID = AdConst.TT_AdId;
        string BannerCodeID = AdConst.TT_BannerCodeID;
        string CubeCodeID = AdConst.TT_CubeCodeID;
        string InterteristalCodeID = AdConst.TT_InterteristalCodeID;
        string FullScreenVideoCodeID = AdConst.TT_FullScreenVideoCodeID;
        string RewardVideoCodeID = AdConst.TT_RewardVideoCodeID;
        string APP_Name = AdConst.TT_AppName;
        // Off Android, the bridge returns at once, so Init has no effect there.
        TTAD_Android.initTTArg(APP_ID, BannerCodeID, CubeCodeID, InterteristalCodeID, FullScreenVideoCodeID, RewardVideoCodeID, APP_Name);
    }



    //奖励视频
    public void ShowRewardAd()
    {
        TTAD_Android.ShowRewardAd();
    }

    public bool IsRewardAdLoadReady()
    {
        return TTAD_Android.IsRewardAdLoadReady();
    }

    //横幅广告
    public void ShowBannerAd()
    {

        TTAD_Android.ShowBannerAd();
    }

    public void HideBannerAd()
    {
        TTAD_Android.HideBannerAd();
    }

    //插页原生广告
    public void ShowIntertertalAd()
    {
        TTAD_Android.ShowIntertertalAd();
    }

    public void ShowIntertertalAd2() {
        TTAD_Android.ShowIntertertalAd2();
    }

    //全屏广告
    public void ShowFullScreenVideoAd() {
        TTAD_Android.showFullScreenVideoAd();
    }
    //插页原生广告
    public void ShowCubeAd()
    {
        TTAD_Android.ShowCubeAd();
    }
    public void HideCubeAd()
    {
        TTAD_Android.HideCubeAd();
    }


    public bool IsBannerLoadReady()
    {
        return TTAD_Android.IsBannerLoadReady();
    }
    public bool IsInterstitialLoadReady()
    {
        return TTAD_Android.IsInterstitialLoadReady();
    }
    public bool IsInterstitialLoadReady2()
    {
        return TTAD_Android.IsInterstitialLoadReady2();
    }
    public bool IsCubeAdLoadReady()
    {
        return TTAD_Android.IsCubeAdLoadReady();
    }


    //插页广告关闭回调
    void InterstitialClose(string str)
    {
        if (OnInterestitialClose != null)
        {
            OnInterestitialClose();
        }
    }


    /// <summary>
    /// The flag string is not read, so every call reports a successful reward.
    /// </summary>
    void RewardCallBack(string flag)
    {
        if (OnAdRewarded != null)
            OnAdRewarded(true);
    }

    /// <summary>
    /// IsInitOk is set only here. No method in this class checks it before showing an ad.
    /// </summary>
    void InitCallBack(string str)
    {
        IsInitOk = true;
    }
}
