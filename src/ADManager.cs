/*
 * Builds a prioritized list of ad providers at Start, then replaces it with a reordered and
 * filtered list read from a remote config file. Every readiness check and play request walks that
 * list in order and uses the first provider that reports ready. HandleShowResult closes each show:
 * it clears the showing flag, resets the ad timer, and runs any pending reward callback once. The
 * banner provider is fixed at Start from the first list. Two timer methods count idle time and
 * time since the last ad and start plain videos on thresholds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ADManager : MonoBehaviour {
    public delegate void ShowOverCallback ();
    public ShowOverCallback showOverCallback;

    /// <summary>
    /// List order is priority: index 0 is tried first by every Ready and Play method.
    /// </summary>
    public List<ADBase> adList = new List<ADBase>();
    private List<string> nameList = new List<string>();
    private Dictionary<string, string> allADSDK = new Dictionary<string, string>();
    void Start() {
        nameList.Add("UnityAd");//UnityAd
        nameList.Add("GoogleAd");
        nameList.Add("AppLovinAd");

        //正式环境
        allADSDK.Add("UnityAd", "all");
        allADSDK.Add("GoogleAd", "all");
        allADSDK.Add("AppLovinAd", "ios");

        // On Simplified Chinese systems the list becomes [TTADS, UnityAd], otherwise [UnityAd].
        // The 1-based config indices therefore map to different providers depending on language.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
            adList.Add(GetInstance<TTADS>.Instance());
        }
        adList.Add(GetInstance<UnityAd>.Instance());
        // The banner comes from this Start-time list, so the later config reorder never changes
        // it. It stays null if no provider has a banner.
        BannerAd = adList.Find(ad => ad.hasBanner());
        StartCoroutine(UploadADConfig());
    }
    /// <summary>
    /// On Android only the name "android" passes. On every other platform any name passes.
    /// </summary>
    bool isOkPltfm(string _sdkName) {

        if (Application.platform == RuntimePlatform.Android) {
            if (_sdkName != "android") {
                return false;
            }
        }

        return true;

    }
    IEnumerator UploadADConfig() {

        // The timestamp makes each request URL differ, so a cached copy of the config is not
        // reused.
        string nowtime = System.DateTime.Now.ToString("yyyymmddhhmmss");
        WWW www = new WWW(GameManager.ADConfigURL + "/" + GameManager.GameID + ".txt?v=" + nowtime);
        yield return www;

        if (!string.IsNullOrEmpty(www.error)) {//如果没有读到内容，则报错
            print(www.error);
        } else {
            //否则，打印文件文本到控制台
            print(www.text);

            // Row 0 is a comma-separated list of 1-based priorities and row 1 is an integer.
            // Example: "2,1\n3" with [TTADS, UnityAd] gives [UnityAd, TTADS] and sets showADTimes
            // to 3.
            string[] rows = www.text.Split('\n');

            string[] adPriority = rows[0].Split(',');
            List<ADBase> _adList = new List<ADBase>();
            for (int i = 0; i < adPriority.Length; i++) {
                print(int.Parse(adPriority[i]) - 1);
                // Indices look up the old list, so a repeated index adds the same provider twice.
                ADBase ab = this.adList[int.Parse(adPriority[i]) - 1];
                if (ab != null) {
                    if (isOkPltfm(ab.GetSDKName())) {
                        _adList.Add(ab);
                    }
                }
            }
            // The list is replaced only after a successful download. If the request fails, the
            // Start list stays in use.
            this.adList = _adList;

            int showTipTimes = int.Parse(rows[1]);
            // A value of zero keeps the showADTimes value GameManager already has.
            if (showTipTimes != 0) {
                GameManager.showADTimes = showTipTimes;
            }

        }
    }

    public void initADTime() {
        this.lastShowAdTime = 0;
        this.curTime = 0;
    }

    //是不是有插屏能播
    public bool InterstitialReady() {
        for (int i = 0; i < adList.Count; i++) {
            if (adList[i].AdInterstitialReady()) {
                return true;
            }
        }
        return false;
    }
    //是不是有视频能播
    public bool RewardedVideoReady() {
        for (int i = 0; i < adList.Count; i++) {
            if (adList[i].AdRewardVideoReady()) {
                return true;
            }
        }
        return false;
    }
    //是不是有视频或插屏能播
    public bool AdIsReady() {
        for (int i = 0; i < adList.Count; i++) {
            if (adList[i].AdIsReady()) {
                return true;
            }
        }
        return false;
    }
    //播激励视频
    public void PlayRewardedVideo(ShowOverCallback cb) {
        // The callback is stored even if no provider is ready, and it runs only when an ad reports
        // Finished; a plain video started before that drops it.
        showOverCallback = cb;
        for (int i = 0; i < adList.Count; i++) {
            if (adList[i].AdRewardVideoReady()) {
                // The flag stops the idle and focus timers from starting another ad until
                // HandleShowResult clears it.
                isADShowing = true;
                adList[i].PlayRewardedVideo();
                break;
            }
        }
    }
    public void PlayNorVideo() {
        for (int i = 0; i < adList.Count; i++) {
            if (adList[i].AdNorVideoReady()) {
                isADShowing = true;
                // Clearing the pending reward callback means a plain video that finishes grants no
                // reward.
                showOverCallback = null;
                adList[i].PlayNorVideo();
                lastShowAdTime = 0;
                break;
            }
        }
    }
    public void HandleShowResult(ADShowResult result) {
        // Resetting lastShowAdTime restarts the 60-second focus threshold from the end of this ad.
        isADShowing = false;
        lastShowAdTime = 0;
        GameManager.GetInstance().upDataADTime();

        switch (result) {
            case ADShowResult.Finished:
                if (showOverCallback != null) {
                    showOverCallback();
                    // The callback is cleared after one call, so a reward is granted at most once
                    // per request.
                    showOverCallback = null;
                }
                Debug.Log("The ad was successfully shown.");
                break;
            case ADShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ADShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    private int loopShowInnerTimerID;
    public float lastShowAdTime;
    public float curTime = 0;
    public float jishiji = 0;
    public bool noAds() {
        // Any nonzero "ads" pref blocks interstitials and banners. Hiding and destroying the
        // banner still work.
        if (PlayerPrefs.GetInt("ads", 0) == 0) {
            return false;
        } else {
            return true;
        }
    }
    //显示插屏
    public void showInter() {
        if (noAds()) {//去除广告
            return;
        }

        //当广告提示界面显示时，不显示广告
        if (NowShowADPanel.instance != null) {
            return;
        }

        // AdIsReady accepts a video or an interstitial, but PlayNorVideo only picks a provider
        // whose AdNorVideoReady is true. If none is, nothing plays.
        if (AdIsReady()) {
            PlayNorVideo();
        }
    }

    bool isADShowing = false;

    ADBase BannerAd;
    public void showBanner() {
        if (noAds()) {//去除广告
            return;
        }

        if (BannerAd == null) {
            return;
        }

        BannerAd.showbanner();
    }
    public void heidBanner() {
        if (BannerAd == null) {
            return;
        }

        BannerAd.heidBanner();
    }
    public void destroyBanner() {
        if (BannerAd == null) {
            return;
        }

        BannerAd.destroyBanner();
    }

    //显示提示有广告的界面，防止误导玩家点击广告
    void showTip(System.Action cb) {

        // showInter returns early while NowShowADPanel.instance is non-null.
        GameObject obj = PanelManager.GetInstance().LoadOther("Prefabs/public/NowShowADPanel", GameObject.Find("Canvas_ui/Root").transform);
        NowShowADPanel p = obj.GetComponent<NowShowADPanel>();
        p.showTip(cb);
    }

    //上次操作已经过了一定时间，伺机播广告
    void noOpShowAD_by_30sends() {
        // Idle ads only start while the game scene manager exists.
        if (gameSceneManager.instance == null) {
            return;
        }
        PlayNorVideo();
    }
    void Update11() {

        // curTime is idle time and is reset by a click. lastShowAdTime is time since the last ad.
        curTime += Time.deltaTime;
        lastShowAdTime += Time.deltaTime;

        // After 30 seconds with no click and no ad showing, a play is attempted. curTime resets
        // even if nothing played.
        if (curTime >= 30f && isADShowing == false) {
            print("30秒没有操作，开始播放广告");
            noOpShowAD_by_30sends();
            curTime = 0;
        }

        if (Input.GetMouseButtonDown(0)) {
            curTime = 0;
        }

    }

    void OnApplicationFocus11(bool hasFocus) {

        if (hasFocus) {
            if (gameSceneManager.instance == null) {
                return;
            }
            // On regaining focus, a plain video is attempted only if at least 60 seconds have
            // passed since the last ad ended.
            if (lastShowAdTime >= 60f && isADShowing == false) {
                PlayNorVideo();
            }
        }
    }
}
