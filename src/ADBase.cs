using UnityEngine;

/// <summary>
/// An ad provider of ADManager. A provider that lacks an ad kind answers not ready and plays
/// nothing.
/// </summary>
public class ADBase : MonoBehaviour
{
    /// <summary>
    /// Loads the banner when the provider has one and ads are not removed.
    /// </summary>
    public void Start()
    {
        if (hasBanner() && !global::GetInstance<ADManager>.Instance().noAds())
            loadBanner();
    }

    /// <summary>
    /// The platform whose SDK plays this provider's ads, as ADManager.isOkPltfm reads it:
    /// "android" on Android.
    /// </summary>
    public virtual string GetSDKName()
    {
        return Application.platform.ToString().ToLowerInvariant();
    }

    public virtual bool AdInterstitialReady()
    {
        return false;
    }

    public virtual void ShowInterstitial()
    {
    }

    public virtual bool VideoIsReady()
    {
        return false;
    }

    public virtual bool AdRewardVideoReady()
    {
        return false;
    }

    public virtual bool AdNorVideoReady()
    {
        return false;
    }

    /// <summary>
    /// A plain video or an interstitial can be played.
    /// </summary>
    public virtual bool AdIsReady()
    {
        return AdNorVideoReady() || AdInterstitialReady();
    }

    public virtual void PlayRewardedVideo()
    {
    }

    public virtual void PlayNorVideo()
    {
    }

    public virtual bool hasBanner()
    {
        return false;
    }

    public virtual void loadBanner()
    {
    }

    public virtual void showbanner()
    {
    }

    public virtual void heidBanner()
    {
    }

    public virtual void destroyBanner()
    {
    }

    /// <summary>
    /// Hands how an ad ended to ADManager.
    /// </summary>
    public void BaseShowResult(ADShowResult result)
    {
        global::GetInstance<ADManager>.Instance().HandleShowResult(result);
    }
}
