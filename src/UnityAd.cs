/*
 * UnityAd answers ADBase's ad queries from two placements and reports every ad's end through
 * BaseShowResult.
 */
using AdService;

/// <summary>
/// The Unity Ads provider: plain videos from the "video" placement, rewarded ones from
/// "rewardedVideo".
/// </summary>
public class UnityAd : ADBase
{
    /// <summary>
    /// Interstitials and plain videos both use the "video" placement, so they are ready together.
    /// </summary>
    public override bool AdInterstitialReady()
    {
        return UnityAdsSdk.IsReady("video");
    }

    public override void ShowInterstitial()
    {
        UnityAdsSdk.Show("video", onResult);
    }

    public override bool AdRewardVideoReady()
    {
        return UnityAdsSdk.IsReady("rewardedVideo");
    }

    public override bool AdNorVideoReady()
    {
        return UnityAdsSdk.IsReady("video");
    }

    public override void PlayRewardedVideo()
    {
        UnityAdsSdk.Show("rewardedVideo", onResult);
    }

    public override void PlayNorVideo()
    {
        UnityAdsSdk.Show("video", onResult);
    }

    /// <summary>
    /// Any result other than Finished or Skipped is reported as Failed.
    /// </summary>
    void onResult(AdResult result)
    {
        if (result == AdResult.Finished)
            BaseShowResult(ADShowResult.Finished);
        else if (result == AdResult.Skipped)
            BaseShowResult(ADShowResult.Skipped);
        else
            BaseShowResult(ADShowResult.Failed);
    }
}
