/*
 * Adapts the ADBase interface to the TTAdsMgr singleton. Readiness checks and show calls forward
 * to the manager, and normal videos reuse the second interstitial path. The manager's reward
 * callback is turned into an ADShowResult. A repeating 30-second timer asks ADManager to show the
 * banner again.
 */
using UnityEngine;

public class TTADS : ADBase
{
    int timerID;
    TTAdsMgr TTM;

    private void Start()
    {
        TTM = TTAdsMgr.GetInstance();
        // The manager must be fetched first because the subscription needs it. HandleShowResult
        // then receives every reward result the manager raises.
        TTM.OnAdRewarded += HandleShowResult;
        base.Start();
    }

    public override bool AdInterstitialReady()
    {
        return TTM.IsInterstitialLoadReady2() ;
    }

    public override void ShowInterstitial()
    {
        TTM.ShowIntertertalAd2();
    }


    /// <summary>
    /// Plain video is never reported ready. AdNorVideoReady and PlayNorVideo use the interstitial
    /// instead.
    /// </summary>
    public override bool VideoIsReady()
    {
        return false;
    }

    /// <summary>
    /// 奖励广告
    /// </summary>
    public override bool AdRewardVideoReady()
    {
        return TTM.IsRewardAdLoadReady();
    }

    public override bool AdNorVideoReady()
    {
        return AdInterstitialReady();
    }
    public override void PlayRewardedVideo()
    {
        TTM.ShowRewardAd();
    }

    public override void PlayNorVideo()
    {
        ShowInterstitial();
    }

    public override bool hasBanner() {
        return true;
    }
    

    public override void loadBanner() {

        // Cancelling the earlier timer keeps repeated loadBanner calls from stacking timers. A
        // value of 0 is taken to mean that no timer has been created yet.
        if (timerID != 0) {
            timerManager.GetInstance().cancelTimer(timerID);
        }
        // The stored id is what the next loadBanner call cancels.
        timerID = timerManager.GetInstance().addTimer(30f, 30f, (timerId, userData) => { global::GetInstance<ADManager>.Instance().showBanner(); });

        if (TTM.IsBannerLoadReady())
        {
            showbanner();
        }
    }

    /// <summary>
    /// Hiding uses the same readiness guard as showbanner, so nothing happens when the plugin
    /// reports no banner.
    /// </summary>
    public override void heidBanner()
    {
        if (TTM.IsBannerLoadReady())
        {
            TTM.HideBannerAd();
        }

    }

    public override void showbanner() {
        if (TTM.IsBannerLoadReady())
        {
            TTM.ShowBannerAd();
        }

    }

    /// <summary>
    /// In TTAdsMgr, RewardCallBack is the only place that raises OnAdRewarded, and it always passes
    /// true. The Failed branch is reached only if other code invokes the action with false.
    /// </summary>
    void HandleShowResult(bool result)
    {
        if (result)
        {
            BaseShowResult(ADShowResult.Finished);
        }
        else
        {
            BaseShowResult(ADShowResult.Failed);
        }
    }

}
