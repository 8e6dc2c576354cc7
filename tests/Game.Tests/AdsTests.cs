using AdService;
using BillingService;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Prefix of every TT call recorded in AndroidJavaObject.Calls; a call is recorded as this
    /// prefix, then the method name with its arguments in brackets.
    /// </summary>
    const string TT = "com.norvario.toutiaoad.TT_AD.";

    /// <summary>
    /// A Simplified Chinese Android device: the TT provider goes first and reaches the Java bridge.
    /// </summary>
    static void ChineseAndroid()
    {
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Application.platform = RuntimePlatform.Android;
        LevelScene();
    }

    static ADManager Ads()
    {
        return GetInstance<ADManager>.Instance();
    }

    [Fact]
    public void OnASimplifiedChineseAndroidDeviceTTComesFirstAndStartsThroughTheJavaBridge()
    {
        ChineseAndroid();
        StartGame();
        Host.Run(0.1f);
        Assert.IsType<TTADS>(Ads().adList[0]);
        Assert.IsType<UnityAd>(Ads().adList[1]);
        Assert.Contains(TT + "init(com.unity3d.player.UnityPlayer.currentActivity, YOUR_TT_APP_ID, YOUR_TT_BANNER_CODE_ID, , "
            + "YOUR_TT_INTERSTITIAL_CODE_ID, YOUR_TT_INTERSTITIAL_CODE_ID, YOUR_TT_REWARD_VIDEO_CODE_ID, 潜艇游戏_android)", AndroidJavaObject.Calls);

        // After the reset the language and platform are not set again and no scene is built, and
        // the list then holds a single provider.
        Host.Reset();
        StartGame();
        Assert.Single(Ads().adList);
    }

    [Fact]
    public void TheAdConfigFromTheServerReordersTheProvidersAndSetsTheAdTime()
    {
        // Each launch starts from a reset host, but GameManager's static fields are not cleared,
        // so showADTimes carries over from one launch to the next.
        void Launch(string configURL, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
        {
            Host.Reset();
            Application.systemLanguage = SystemLanguage.ChineseSimplified;
            Application.platform = platform;
            LevelScene();
            GameManager.ADConfigURL = configURL;
            StartGame();
        }
        // The first line of the config body is the provider order and the second the ad time: here
        // 2,1 puts UnityAd ahead of TT and 90 becomes showADTimes.
        Launch(LocalServer("2,1\n90\n"), RuntimePlatform.Android);
        Assert.True(Host.Until(() => Ads().adList.Count == 2 && Ads().adList[0] is UnityAd));
        Assert.Equal(90, GameManager.showADTimes);

        // A one-entry order keeps only UnityAd, and the 0 on the second line leaves showADTimes at
        // the 90 of the launch before.
        Launch(LocalServer("2\n0\n"));
        Assert.True(Host.Until(() => Ads().adList.Count == 1));
        Assert.IsType<UnityAd>(Ads().adList[0]);
        Assert.Equal(90, GameManager.showADTimes);

        // With the server unreachable the default order stands, TT first of two providers, even on
        // a Linux player.
        Launch(NoServer);
        // A condition that never holds runs the host for its whole limit, so the failed config
        // request has ended before the checks.
        Host.Until(() => false, 1);
        Assert.IsType<TTADS>(Ads().adList[0]);
        Assert.Equal(2, Ads().adList.Count);
    }

    [Fact]
    public void AFinishedRewardedVideoGivesTheTipOnceAndASkippedOrFailedOneNothing()
    {
        LevelScene();
        GameManager gm = StartGame();
        // The rewarded placement is rewardedVideo and the interstitial one is video; MakeReady
        // sets the result the next show of that placement reports.
        UnityAdsSdk.MakeReady("rewardedVideo", AdResult.Finished);
        gm.showSDPanel();
        // Tips start at 3, so 4 means the finished video gave exactly one.
        Assert.Equal(4, gm.getTipsCount());
        Assert.Equal("获得1个提示", TextAt("Canvas_ui/Root/messageBox(Clone)/message"));
        // Reporting Finished again by hand gives no second tip: the count stays at 4.
        Ads().HandleShowResult(ADShowResult.Finished);
        Assert.Equal(4, gm.getTipsCount());

        foreach (AdResult result in new[] { AdResult.Skipped, AdResult.Failed })
        {
            UnityAdsSdk.MakeReady("rewardedVideo", result);
            gm.showSDPanel();
        }
        // Every show is recorded, skipped and failed ones included, yet none of them adds a tip.
        Assert.Equal(new[] { "rewardedVideo", "rewardedVideo", "rewardedVideo" }, UnityAdsSdk.Shown);
        Assert.Equal(4, gm.getTipsCount());
        UnityAdsSdk.MakeReady("video", AdResult.Finished);
        // Interstitials go to the video placement and give no tip.
        Ads().showInter();
        Assert.Equal("video", UnityAdsSdk.Shown[3]);
        Assert.Equal(4, gm.getTipsCount());
    }

    [Fact]
    public void TheTTRewardMessageFinishesItsRewardedVideo()
    {
        ChineseAndroid();
        GameManager gm = StartGame();
        Host.Frame();
        // With TT answering that its reward ad is ready, the rewarded video goes to TT and Unity
        // Ads shows nothing, though it is ready too.
        AndroidJavaObject.Answers["IsRewardAdReady"] = true;
        UnityAdsSdk.MakeReady("rewardedVideo", AdResult.Failed);
        gm.showSDPanel();
        Assert.Contains(TT + "showRewardAd()", AndroidJavaObject.Calls);
        Assert.Empty(UnityAdsSdk.Shown);
        // The tip arrives only with the RewardCallBack message to the TTAdsMgr object, not when
        // the ad is shown.
        GameObject.Find("TTAdsMgr").SendMessage("RewardCallBack", "1");
        Assert.Equal(4, gm.getTipsCount());
    }

    [Fact]
    public void InterstitialsPlayOnTheAdTimerUnlessANoticeIsOpenOrAdsAreRemoved()
    {
        LevelScene();
        GameManager gm = StartGame();
        GameManager.showADTimes = 5;
        UnityAdsSdk.MakeReady("video", AdResult.Finished);
        // upDataADTime starts the timer from the 5 just set: 4.9 seconds show nothing, and 5.1
        // show one interstitial.
        gm.upDataADTime();
        Host.Run(4.9f);
        Assert.Empty(UnityAdsSdk.Shown);
        Host.Run(0.2f);
        Assert.Equal(new[] { "video" }, UnityAdsSdk.Shown);

        UnityAdsSdk.MakeReady("video", AdResult.Finished);
        // While the NowShowADPanel notice is open showInter plays nothing; the notice's tip closes
        // it after about a second and runs its callback.
        GameObject notice = PanelManager.GetInstance().LoadOther("Prefabs/public/NowShowADPanel", GameObject.Find("Canvas_ui/Root").transform);
        Ads().showInter();
        bool noticeOver = false;
        notice.GetComponent<NowShowADPanel>().showTip(() => noticeOver = true);
        Host.Run(1.1f);
        Assert.True(noticeOver);
        Assert.False(Shown("Canvas_ui/Root/NowShowADPanel(Clone)"));
        // The ads pref at 1 marks ads as removed, so showInter plays nothing; set back to 0, it
        // plays again.
        PlayerPrefs.SetInt("ads", 1);
        Ads().showInter();
        Assert.Single(UnityAdsSdk.Shown);
        PlayerPrefs.SetInt("ads", 0);
        Ads().showInter();
        Assert.Equal(2, UnityAdsSdk.Shown.Count);
    }

    [Fact]
    public void TheBannerShowsAndRefreshesAndNoAdPlaysOnceAdsAreBoughtOff()
    {
        int BannerShows() { return AndroidJavaObject.Calls.FindAll(c => c == TT + "showBannerAd()").Count; }
        void Launch()
        {
            ChineseAndroid();
            // With TT reporting its banner ready, the banner shows once at launch and again after
            // every 30 seconds.
            AndroidJavaObject.Answers["IsBannerLoadReady"] = true;
            StartGame();
            Host.Frame();
        }
        Launch();
        Assert.Equal(1, BannerShows());
        Host.Run(30.1f);
        Assert.Equal(2, BannerShows());
        // After remove_ad is bought the banner is hidden at once, and finishing level 3 then
        // waiting 30 seconds shows neither a banner nor an interstitial, though video is ready.
        AppStore.SetPaid("remove_ad");
        GameManager.BuyAD();
        Assert.Contains(TT + "hideBannerAd()", AndroidJavaObject.Calls);
        UnityAdsSdk.MakeReady("video", AdResult.Finished);
        GameManager.cur_level = 3;
        GameManager.GetInstance().loadOver();
        Host.Run(30.1f);
        Assert.Equal(2, BannerShows());
        Assert.Empty(UnityAdsSdk.Shown);

        // The purchase outlives the reset, so the next launch shows no banner at all.
        Host.Reset();
        Launch();
        Host.Run(30.1f);
        Assert.Equal(0, BannerShows());
    }
}
