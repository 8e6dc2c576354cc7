using UnityEngine;

/// <summary>
/// An ad provider of ADManager. A provider that lacks an ad kind answers not ready and plays
/// nothing.
/// </summary>
public class ADBase : MonoBehaviour
{
    /// <summary>
    /// Loads the banner when the provider has one.
    /// </summary>
    public void Start()
    {
        if (hasBanner())
            loadBanner();
    }

    public virtual string GetSDKName()
    {
        return GetType().Name;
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
