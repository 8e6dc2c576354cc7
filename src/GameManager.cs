/*
 * Keeps game-wide state and flow for the game: it saves progress, gold, tip counts, unlock flags
 * and clicked-event records in PlayerPrefs, moves between levels through the "loading" scene, and
 * opens shared UI panels through PanelManager under fixed canvas paths. Ad and purchase requests
 * go out through ADManager and PayManager. GetInstance creates the single component on first use.
 * Start keeps it alive across scene loads and, unless 是否是审核包 is set, schedules a network check, a
 * config download and a system-language check. Other objects subscribe to gold, tip and
 * bought-page changes through the Add/Dele pairs, and FixedUpdate pumps the GameTool.Event queues.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using GameTool;
using LitJson;
/*
 游戏管理器,管理一些游戏的逻辑业务
*/
public class GameManager : MonoBehaviour
{

    /// <summary>
    /// These static panel references are checked for null before most show calls load their prefab,
    /// so while one is set, the matching show call reuses that panel or does nothing.
    /// </summary>
    public static GameObject helpPanelOBJ = null;
    public static GameObject waitingPanel = null;
    public static GameObject talkPanelOBJ = null;           //对话界面
    public static GameObject SelePanelOBJ = null;           //选择界面
    public static GameObject tipPanelOBJ = null;           //提示界面
    public static GameObject NoNetPanelOBJ = null;          //没有网络提示
    /// <summary>
    /// showMessage and showUnLockBox share this reference, so only one of the two boxes can be open
    /// through them at a time.
    /// </summary>
    public static GameObject messageShowObj = null;          //通用提示框
    
    public static bool storeInitOk = false;
    /// <summary>
    /// Used as the file name in UploadConfig's request, as updataURL + "/" + GameID + ".txt".
    /// </summary>
    public static string GameID = "628";

    public static string ADConfigURL = "http://203.0.113.10/ad_config/";
    /// <summary>
    /// Passed as both timer arguments in upDataADTime, which schedules the repeating interstitial
    /// ad during a level.
    /// </summary>
    public static int showADTimes = 240;

    public static string MoreGameURL = "http://203.0.113.10/android_google_1/";

    public static string updataURL = "http://203.0.113.10/android_updata/";
    /// <summary>
    /// Filled by UploadConfig with the trimmed second line of the downloaded text.
    /// </summary>
    public static string updata_apkURL = "";

    /// <summary>
    /// Selects which of the two destinations goToPJ opens.
    /// </summary>
    public static bool isChinaAPP = false;

    /// <summary>
    /// When true, Start returns before the network, config and language checks, and loadOver
    /// returns before showing any ads.
    /// </summary>
    public static bool 是否是审核包 = false;

    
    /// <summary>
    /// Static level currently played, kept in step with the saved "curLevel" by loadLevel; goHome
    /// and returnToHome set it to 122 before loading the "loading" scene.
    /// </summary>
    public static int cur_level = 1;

    /// <summary>
    /// loadLevel sets the saved IsPassOver flag when asked for a level above this value.
    /// </summary>
    public static int Max_level = 29;

    public static float sceneAnimTime = 0.6f;

    public static int cur_scene = 1;

    public static bool playVideo = false;

    private static GameManager instance = null;

    public static bool isDbug = true;

    public static Transform xiaoGameTR;
    public static string xiaoGame = "";

    public static bool showGoToGameBtn = true;

    public static string wantGoToSceneName = "";

    /// <summary>
    /// Id of the repeating ad timer; 0 means none is active. showNextAD ignores callbacks whose id
    /// differs, so a cancelled or replaced timer has no effect.
    /// </summary>
    private int TimerID = 0;
    /// <summary>
    /// Id of the network-check timer from Start, compared in showNoNetPanel for the same reason.
    /// </summary>
    private int NetTimeId = 0;
    private GameObject UpdataSJ = null;
    public delegate void GoldChangeCall();
    public GoldChangeCall goldChangeCall;

    public delegate void TipsCountChange();
    public TipsCountChange tipsCountChange;

    public delegate void BuyPageCountChange();
    public BuyPageCountChange buyPageCountChange;

    private int showTime = 0;
    private int showUpdataCount = 0;


    /// <summary>
    /// One entry per help page of the current level, indexed page - 1; rebuilt by setHaveOverPage.
    /// </summary>
    public List<bool> hasOverPage = new List<bool>();
    /// <summary>
    /// Holds 1-based page numbers, not flags, for the help pages counted as bought.
    /// </summary>
    public List<int> buyPageCount = new List<int>();

    /// <summary>
    /// Overwritten by setHelpMaxPage for levels 1 to 29; any other level keeps the last value.
    /// </summary>
    public int HelpMaxPage = 2;


    public delegate void talkOverCallback();

    public void AddEvent_gold(GoldChangeCall cb)
    {
        goldChangeCall += cb;
    }
    public void DeleEvent_gold(GoldChangeCall cb)
    {
        goldChangeCall -= cb;
    }

    public void AddEvent_tip(TipsCountChange cb)
    {
        tipsCountChange += cb;
    }
    public void DeleEvent_tip(TipsCountChange cb)
    {
        tipsCountChange -= cb;
    }
    public void AddEvent_buyPage(BuyPageCountChange cb)
    {
        buyPageCountChange += cb;
    }
    public void DeleEvent_buyPage(BuyPageCountChange cb)
    {
        buyPageCountChange -= cb;
    }
    /// <summary>
    /// Creates a new GameObject named "GameManager" with this component the first time it is called
    /// and returns the cached one after that.
    /// </summary>
    public static GameManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("GameManager").AddComponent(typeof(GameManager)) as GameManager;
        }
        return instance;
    }

    /// <summary>
    /// page is 1-based and must not be above the list size from setHaveOverPage, or the index
    /// throws. Level 3, page 2 saves the key "PageOpOver3_2".
    /// </summary>
    public void changeCurPage(int page)
    {
        GetInstance().hasOverPage[page - 1] = true;
        print("PageOpOver" + cur_level + "_" + page);
        PlayerPrefs.SetInt("PageOpOver" + cur_level + "_" + page, 1);
    }

    /// <summary>
    /// Sets HelpMaxPage from a fixed per-level table and returns it; level 18 gives 20. Levels
    /// outside 1 to 29 return whatever value was already set.
    /// </summary>
    public int setHelpMaxPage(int level)
    {
        if (level == 1)
            HelpMaxPage = 3;
        else if (level == 2)
            HelpMaxPage = 5;
        else if (level == 3)
            HelpMaxPage = 12;
        else if (level == 4)
            HelpMaxPage = 4;
        else if (level == 5)
            HelpMaxPage = 5;
        else if (level == 6)
            HelpMaxPage = 7;
        else if (level == 7)
            HelpMaxPage = 10;
        else if (level == 8)
            HelpMaxPage = 10;
        else if (level == 9)
            HelpMaxPage = 8;
        else if (level == 10)
            HelpMaxPage = 5;
        else if (level == 11)
            HelpMaxPage = 14;
        else if (level == 12)
            HelpMaxPage = 15;
        else if (level == 13)
            HelpMaxPage = 11;
        else if (level == 14)
            HelpMaxPage = 10;
        else if (level == 15)
            HelpMaxPage = 4;
        else if (level == 16)
            HelpMaxPage = 9;
        else if (level == 17)
            HelpMaxPage = 12;
        else if (level == 18)
            HelpMaxPage = 20;
        else if (level == 19)
            HelpMaxPage = 20;
        else if (level == 20)
            HelpMaxPage = 7;
        else if (level == 21)
            HelpMaxPage = 15;
        else if (level == 22)
            HelpMaxPage = 13;
        else if (level == 23)
            HelpMaxPage = 3;
        else if (level == 24)
            HelpMaxPage = 10;
        else if (level == 25)
            HelpMaxPage = 7;
        else if (level == 26)
            HelpMaxPage = 11;
        else if (level == 27)
            HelpMaxPage = 15;
        else if (level == 28)
            HelpMaxPage = 6;
        else if (level == 29)
            HelpMaxPage = 7;

        return HelpMaxPage;
    }

    public void showFristPay()
    {
        // The panel appears on every call until something stores a non-zero "firstPay".
        if (PlayerPrefs.GetInt("firstPay", 0) == 0)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", uiManager.instance.transform);
        }
    }

    /// <summary>
    /// Rebuilds hasOverPage with HelpMaxPage entries from the saved "PageOpOver{level}_{page}"
    /// flags, so it must run before changeCurPage for the current level.
    /// </summary>
    public void setHaveOverPage()
    {
        setHelpMaxPage(cur_level);
        hasOverPage = new List<bool>();
        for (int i = 0; i < HelpMaxPage; i++)
        {
            
            if (PlayerPrefs.GetInt("PageOpOver" + cur_level + "_" + (i + 1), 0) == 1)
            {
                hasOverPage.Add(true);
                print(i);
            }
            else
            {
                hasOverPage.Add(false);
            }
        }
    }

    /// <summary>
    /// A page counts as bought if its own "Tips{page}_{level}" flag is 1, or the all-game or
    /// all-level tip flag is set. With allTips5 = 1 on level 5, every page 1 to 5 is added.
    /// Listeners are notified afterwards.
    /// </summary>
    public void SetbuyPageCount()
    {
        setHelpMaxPage(cur_level);
        buyPageCount = new List<int>();
        for (int i = 0; i < HelpMaxPage; i++)
        {
            // The per-page key puts the page before the level, the reverse of the "PageOpOver"
            // keys.
            if (PlayerPrefs.GetInt("Tips"+ (i + 1) + "_"+ cur_level, 0) == 1 || GetInstance().GetAllTip_allGame()|| GetInstance().GetAllTips(cur_level))
            {
                
                buyPageCount.Add(i + 1);
            }
        }
        print("已经买的页数为---"+ buyPageCount.Count);
        if (buyPageCountChange != null)
        {
            buyPageCountChange();
        }
    }

    public void showSDPanel()
    {
        // The reward runs only when ADManager invokes the callback: one tip is added and a message
        // built from otherInfo entries 26 and 336 is shown.
        global::GetInstance<ADManager>.Instance().PlayRewardedVideo(delegate {
            GetInstance().ChangeTipsCount(1);
            GetInstance().showMessage(otherInfo.getInfo(26), otherInfo.getInfo(336),null);
        });
    }

    public void showVoicePanel()
    { 
        PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    public void goPJPanel()
    {
        goToPJ();
    }

    /// <summary>
    /// 返回主页
    /// </summary>
    public void goHome(string sceneName="")
    {
        TDGManager.GetInstance().OnFailed("第" + cur_level + "关游戏", "主动返回首页");
        global::GetInstance<ADManager>.Instance().heidBanner();
        cur_level = 122;
        wantGoToSceneName = sceneName;
        Application.LoadLevelAsync("loading");
    }

    /// <summary>
    /// Timer callback from Start; the panel is loaded only when the device reports no reachability
    /// and no such panel is already referenced.
    /// </summary>
    void showNoNetPanel(int id,object obj)
    {
        if (id != NetTimeId)
            return;
        if (!IsConentNet() && NoNetPanelOBJ == null)
        {
            NoNetPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/NoNetPanel", GameObject.Find("Canvas_ui/Root").transform);
        }
    }
    /// <summary>
    /// If any box is already referenced, the call is dropped, including its callback.
    /// </summary>
    public void showMessage(string tatil, string message, Action cb = null)
    {
        if (messageShowObj == null)
        {
            messageShowObj = PanelManager.GetInstance().LoadOther("Prefabs/public/messageBox", GameObject.Find("Canvas_ui/Root").transform);
            messageShowObj.GetComponent<messageShow>().showMessage(tatil, message, cb);
        }
    }

    public void showUnLockBox(int level)
    {
        if (messageShowObj == null)
        {
            messageShowObj = PanelManager.GetInstance().LoadOther("Prefabs/public/messageBoxPanel", GameObject.Find("Canvas_ui/Root").transform);
            messageShowObj.GetComponent<messageBox>().showBox(level);
        }
    }

    /// <summary>
    /// Appending the current time as the "v" query value makes each request address different.
    /// </summary>
    IEnumerator UploadConfig()
    {
        string tick = System.DateTime.Now.ToString("yyyymmddhhmmss");

        WWW www = new WWW(updataURL + "/" + GameID + ".txt?v="+tick);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
        }
        else
        {
            // Takes the second line of the response, so a reply with fewer than two lines throws
            // here and leaves updata_apkURL unchanged.
            updata_apkURL = www.text.Split('\n')[1].Trim();
        }
    }

    /// <summary>
    /// Timer callback from Start that saves the language check as "isInChina" (1 or 0) and opens
    /// the gotoChina panel when it passes.
    /// </summary>
    void showChinaPanel(int id, object obj)
    {
        if (checkInChina())
        {
            PlayerPrefs.SetInt("isInChina", 1);
            showInChina();
        }else
            PlayerPrefs.SetInt("isInChina", 0);
    }

    void showInChina()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/gotoChina", GameObject.Find("Canvas_ui/Root").transform);
    }
    /// <summary>
    /// True only while "hasInit" is still 0 and the system language is Chinese or
    /// ChineseSimplified.
    /// </summary>
    bool checkInChina()
    {
        if (PlayerPrefs.GetInt("hasInit", 0) == 0 && (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese))
            return true;
        else
            return false;
    }

    bool IsConentNet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        else
            return true;
    }
    static public PayManager payManager;
    /// <summary>
    /// Counts launches in "startTimes"; the rating prompt, whose callback is goToPJ, appears only
    /// on exactly the third launch.
    /// </summary>
    void Start()
    {
        MoreGameManager.GetInstance();
        int starttimes = PlayerPrefs.GetInt("startTimes",0);
        starttimes++;
        PlayerPrefs.SetInt("startTimes", starttimes);
        if(starttimes == 3)
        showMessage("提示","给个评价吧！",goToPJ);

        // Calling Instance here brings the ADManager into existence before any ad call.
        global::GetInstance<ADManager>.Instance();
        // payManager is set only here, so the purchase methods depend on Start having run.
        payManager = global::GetInstance<PayManager>.Instance();

        Application.targetFrameRate = 30;

        // Keeps this object, and its timers and coroutines, alive through scene loads.
        GameObject.DontDestroyOnLoad(this.gameObject);

        if (是否是审核包)
        {
            return;
        }

        // The returned id is stored so showNoNetPanel can match its own timer.
        NetTimeId = timerManager.GetInstance().addTimer(2, 1, showNoNetPanel);
        StartCoroutine(UploadConfig());
        timerManager.GetInstance().addTimer(1, showChinaPanel);
    }

    /// <summary>
    /// Drains the incoming event queue before the outgoing one on every physics step; the order is
    /// kept so events queued in can be dispatched in the same step.
    /// </summary>
    void FixedUpdate()
    {   // 处理在事件缓存队列里的事件
        GameTool.Event.processInEvents();

        // 处理在事件派送队列里的事件
        GameTool.Event.processOutEvents();
    }


    /// <summary>
    /// True only when both saved flags are exactly 1.
    /// </summary>
    public static bool CanShowFirstTip()
    {
        int lookVedioAD_time = PlayerPrefs.GetInt("lookVedio", 0);
        int hasPJ = PlayerPrefs.GetInt("hasPJ", 0);

        if (lookVedioAD_time == 1 && hasPJ == 1)
            return true;
        else
            return false;


    }

    #region Data

    /// <summary>
    /// These per-level values are keyed by the saved "curLevel" from GetCurLevel, not the static
    /// cur_level; loadLevel keeps the two equal.
    /// </summary>
    public string GetCurSceneTX()
    {
        return PlayerPrefs.GetString("curSceneTX_" + GetCurLevel(), "");
    }
    public void SetCurSceneTX(string numb)
    {
        PlayerPrefs.SetString("curSceneTX_" + GetCurLevel(), numb);
    }



    public int GetCurScene()
    {
        return PlayerPrefs.GetInt("curScene_" + GetCurLevel(), 1);
    }
    public void SetCurScene(int numb)
    {
        PlayerPrefs.SetInt("curScene_" + GetCurLevel(), numb);
    }

    public int GetCurLevel()
    {
        return PlayerPrefs.GetInt("curLevel", 1);
    }

    public void SetCurLevel(int level)
    {
        PlayerPrefs.SetInt("curLevel", level);
    }

    /// <summary>
    /// "IsPassOver" and "IsPassOver_7" are one-way flags: the setters only ever write 1.
    /// </summary>
    public int GetIsPassOver()
    {
        return PlayerPrefs.GetInt("IsPassOver", 0);
    }

    public void SetIsPassOver()
    {
        PlayerPrefs.SetInt("IsPassOver", 1);
    }

    public int GetIsPassOver_7()
    {
        return PlayerPrefs.GetInt("IsPassOver_7", 0);
    }

    public void SetIsPassOver_7()
    {
        PlayerPrefs.SetInt("IsPassOver_7", 1);
    }
    /// <summary>
    /// Called when a level-unlock purchase completes: unlocks on the level-select panel if it
    /// exists, then clears the waiting overlay.
    /// </summary>
    public void BuylevelUnlock()
    {
        if (seleLevelPanel.instance != null)
            seleLevelPanel.instance.Unlock();

        PanelManager.GetInstance().closeWaiting();
    }

    /// <summary>
    /// Unlocks the level after cur_level, not after the argument, then loads the argument. With
    /// cur_level 4, passLevel(5) unlocks level 5 and loads level 5.
    /// </summary>
    public static void passLevel(int level)
    {
        TDGManager.GetInstance().OnCompleted("第" + level + "关游戏");
        UnlockLevel(cur_level + 1);
        GetInstance().loadLevel(level);
    }
    /// <summary>
    /// Unlocks the next level and loads the "Passloading" scene without changing cur_level.
    /// </summary>
    public static void passLevel_sly3(int level)
    {
        UnlockLevel(cur_level + 1);
        Application.LoadLevelAsync("Passloading");//
    }
    /// <summary>
    /// Reports the start to TDGManager, hides the banner, and saves the level both statically and
    /// in PlayerPrefs before loading "loading". Asking for level 30 with Max_level 29 also sets
    /// IsPassOver.
    /// </summary>
    public void loadLevel(int level)
    {
        TDGManager.GetInstance().OnBegin("第" + level + "关游戏");
        global::GetInstance<ADManager>.Instance().heidBanner();
        if (level> Max_level)
        {
            SetIsPassOver();
        }
        cur_level = level;
        SetCurLevel(cur_level);
        Application.LoadLevelAsync("loading");

    }

    /// <summary>
    /// Runs after a scene finishes loading: shows the banner, adds an interstitial only from level
    /// 3 on, and restarts the periodic ad timer.
    /// </summary>
    public void loadOver()
    {
        if (是否是审核包)
            return;
        global::GetInstance<ADManager>.Instance().showBanner();
        if (cur_level > 2)
        {
            global::GetInstance<ADManager>.Instance().showInter();
        }
        upDataADTime();
    }

    /// <summary>
    /// Cancelling the old timer first keeps only one periodic ad timer active.
    /// </summary>
    public void upDataADTime()
    {
        if (TimerID != 0)
        {
            timerManager.GetInstance().cancelTimer(TimerID);
        }
        TimerID = timerManager.GetInstance().addTimer(showADTimes, showADTimes, showNextAD);
    }

    /// <summary>
    /// Resets TimerID to 0 as well as cancelling, so later calls do not cancel a timer that no
    /// longer exists.
    /// </summary>
    public void levelGameScene()
    {
        if (TimerID != 0)
        {
            timerManager.GetInstance().cancelTimer(TimerID);
            TimerID = 0;
        }
    }
    /// <summary>
    /// Shows an interstitial only for the current timer and only while a game scene manager exists.
    /// </summary>
    void showNextAD(int id, object obj)
    {
        if (id != TimerID)
            return;
        if (gameSceneManager.instance == null) { return; }
        global::GetInstance<ADManager>.Instance().showInter();
    }

    IEnumerator requestNextAD()
    {
        yield return new WaitForSeconds(10);
    }

    /// <summary>
    /// Advances "curPassLevel" only when cur_level is exactly one past it. A saved 3 with cur_level
    /// 4 becomes 4; replaying level 2 leaves it at 3.
    /// </summary>
    public void clear()
    {
        if (PlayerPrefs.GetInt("curPassLevel", 0) + 1 == cur_level)
        {
            PlayerPrefs.SetInt("curPassLevel", cur_level);
        }
    }

    public void heidAD()
    {
         
    }

    public void showHeidAD()
    {
         
    }
    public Sprite loadUISprite(string path)
    {
        return Resources.Load(path, typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// Loads from the Resources folder named after the level; level 7 with name "door" loads
    /// "7/door". The `as` cast yields null if nothing is found.
    /// </summary>
    public Sprite loadUISpriteByCruLevel(string name)
    {
        return Resources.Load(cur_level + "/" + name, typeof(Sprite)) as Sprite;
    }

    #endregion

    #region 奖励

    public static bool GetPJState()
    {
        int tip = PlayerPrefs.GetInt("hasPJ", 0);
        if (tip == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Shows the waiting overlay for up to 30 seconds before sending the "remove_ad" purchase.
    /// </summary>
    public static void BuyAD()
    {   
        GetInstance().showWaiting(30); 
        payManager.Buyproduct("remove_ad");
    }
   
    public static void SetPJState()
    {
        PlayerPrefs.SetInt("hasPJ", 1);
    }
    #endregion

    #region

    /// <summary>
    /// 0 means locked; UnlockLevel only ever writes 1.
    /// </summary>
    public static int GetLevelState(int level)
    {
        return PlayerPrefs.GetInt("levelUnlock" + level, 0);
    }

    public static void UnlockLevel(int level)
    {
        PlayerPrefs.SetInt("levelUnlock" + level, 1);
    }
    /// <summary>
    /// 关卡所有提示状态
    /// </summary>
    /// <returns></returns>
    public bool GetAllTips(int level)
    {
        if (PlayerPrefs.GetInt("allTips" + level, 0) == 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Saves the "ads" flag, then hides the ad background and banner through deleADS.
    /// </summary>
    public void RestoreAds()
    {
        PanelManager.GetInstance().closeWaiting();
        PlayerPrefs.SetInt("ads", 1);
        deleADS();


    }

    public void deleADS()
    {
        PanelManager.GetInstance().closeWaiting();
        if (uiManager.instance != null)
            uiManager .instance.HeidADBG();
        global::GetInstance<ADManager>.Instance().heidBanner();
    }
    /// <summary>
    /// Level 1 defaults to its first tip page being unlocked; every other level defaults to locked.
    /// </summary>
    public bool GetFristTips(int level)
    {
        int tip = 0;
        if (level == 1)
            tip = PlayerPrefs.GetInt("Tips1_" + level, 1);
        else
            tip = PlayerPrefs.GetInt("Tips1_" + level, 0);

        if (tip == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 所有关卡全部提示状态
    /// </summary>
    /// <returns></returns>
    public bool GetAllTip_allGame()
    {
        if (PlayerPrefs.GetInt("allTip", 0) == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 关卡每页提示状态
    /// </summary>
    /// <returns></returns>
    public bool GetLevelTips(int level,int page)
    {
        if (PlayerPrefs.GetInt("Tips" + page+"_"+level, 0) == 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Opens the help panel for free if the level's tips, its first page or all-game tips are
    /// owned. Otherwise it spends 5 gold to unlock the first page, so 12 gold becomes 7, or opens
    /// the store when gold is below 5.
    /// </summary>
    public void reqHelp12()
    {
        int level = cur_level;

        if (GetAllTips(level) || GetFristTips(level)||GetAllTip_allGame())
        {
            if (helpPanelOBJ == null)
            {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
        }
        else
        {
            if (getGoldCount() >= 5)
            {
                int countNew = getGoldCount() - 5;
                PlayerPrefs.SetInt("goldCount", countNew);
                // addGold notifies gold listeners and refreshes the on-screen count from the saved
                // value.
                addGold(countNew);
                PlayerPrefs.SetInt("Tips1_" + level, 1);
                reqHelp();
            }
            else
                showStore();
             
        }
    }

    public void reqHelp()
    {
        if (helpPanelOBJ == null)
        {
            helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
        }
    }

   

    /// <summary>
    /// Same as reqHelp12, but the all-game flag is not checked, and when gold is short it starts
    /// the level's help purchase instead of opening the store.
    /// </summary>
    public void reqHelp11()
    {
        if (GetAllTips(cur_level) || GetFristTips(cur_level))
        {
            if (helpPanelOBJ == null)
            {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
        }
        else
        {
            if(getGoldCount()>=5)
            {
                int countNew = getGoldCount() - 5;
                PlayerPrefs.SetInt("goldCount", countNew);
                addGold(countNew);
                PlayerPrefs.SetInt("Tips1_"+cur_level, 1);
                reqHelp();
            }
            else
                buyHelp();
        }
    }

    public void showStore()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/storePanel", GameObject.Find("Canvas_ui/Root").transform);//
    }

    public void BuyProduct(string productName)
    {
        GetInstance().showWaiting(30);

        payManager.Buyproduct(productName);
    }

    /// <summary>
    /// The product name is looked up from the saved level, not the static cur_level.
    /// </summary>
    public void buyHelp()
    {
        GetInstance().showWaiting(30);
        MonoBehaviour.print(GetInstance().GetCurLevel());
        payManager.Buyproduct(PayManager.GetProductName(GetInstance().GetCurLevel()));
    }

    public void buyAllHelp()
    {
        GetInstance().showWaiting(30);
        payManager.Buyproduct("all_tips2");
    }

    /// <summary>
    /// Clears both the PanelManager waiting view and this class's own waiting panel after a failed
    /// purchase.
    /// </summary>
    public void Failed()
    {
        GetInstance().closeWaiting();
        closeWaiting_();
    }

    public void Buyhelp()
    {

        GetInstance().closeWaiting();
        reqHelp();
    }

    public int getGoldCount()
    {
        return PlayerPrefs.GetInt("goldCount", 0);
    }

    /// <summary>
    /// Adds a delta, which may be negative, to the saved gold, notifies listeners and refreshes the
    /// home panel; AddGold does the same.
    /// </summary>
    public void setGoldCount(int addCount)
    {
        int count = PlayerPrefs.GetInt("goldCount", 0);
        count += addCount;
        PlayerPrefs.SetInt("goldCount", count);
        addGold(getGoldCount());
        if (homePanel.instance != null)
        {
            homePanel.instance.upDataGold();
        }
    }

    /// <summary>
    /// "TipsCount" (default 3) is separate from the "tipCount" counter below (default 1).
    /// </summary>
    public int getTipsCount()
    {
        return PlayerPrefs.GetInt("TipsCount", 3);
    }
    public void ChangeTipsCount(int addCount)
    {
        int count = PlayerPrefs.GetInt("TipsCount", 3);
        count += addCount;
        PlayerPrefs.SetInt("TipsCount", count);
        if (tipsCountChange != null)
        {
            tipsCountChange();
        }
    }
    
    public void AddGold(int addCount)
    {
        int count = PlayerPrefs.GetInt("goldCount", 0);
        count += addCount;
        PlayerPrefs.SetInt("goldCount", count);
        addGold(getGoldCount());
        if (homePanel.instance != null)
        {
            homePanel.instance.upDataGold();
        }
    }

    /// <summary>
    /// Called after every gold change and on purchase completion, so it also clears the waiting
    /// view. The label lookup runs only in a game scene with cur_level non-zero, and Find must
    /// locate that exact path or GetComponent throws.
    /// </summary>
    public void addGold(int gold)
    {
        if (goldChangeCall != null)
        {
            goldChangeCall();
        }

        if (cur_level != 0 && (gameSceneManager.instance != null))
        {
            GameObject.Find("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text").GetComponent<Text>().text = "X" + GetInstance()
                   .getGoldCount();
        }

        PanelManager.GetInstance().closeWaiting();
    }

    public int getTipCount()
    {
        return PlayerPrefs.GetInt("tipCount", 1);
    }

    public void setTipCount(int addCount)
    {
        int count = PlayerPrefs.GetInt("tipCount", 1);
        count += addCount;
        PlayerPrefs.SetInt("tipCount", count);
    }

    public void AddTip(int addCount)
    {
        int count = PlayerPrefs.GetInt("tipCount", 1);
        count += addCount;
        PlayerPrefs.SetInt("tipCount", count);
    }

    public void closeWaiting()
    {
        PanelManager.GetInstance().closeWaiting();
        closeWaiting_();
    }
    /// <summary>
    /// Does nothing in the macOS editor. Any earlier panel is destroyed first, so only one exists.
    /// The panel goes under Canvas_scene when neither a game scene nor level select is active. With
    /// second = 0 it stays until closed explicitly.
    /// </summary>
    public void showWaiting(int second)
    {
        if(Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        closeWaiting_();

        GameObject go = Resources.Load("Prefabs/public/waiting") as GameObject;
        go = GameObject.Instantiate(go);
        if (gameSceneManager.instance == null && seleLevelPanel.instance == null)
            go.transform.SetParent(GameObject.Find("Canvas_scene").transform, false);
        else
            go.transform.SetParent(GameObject.Find("Canvas_ui/Root").transform, false);

        go.gameObject.SetActive(true);
        waitingPanel = go;
        if (second != 0)
        {
            StartCoroutine(closeCoro(second));
        }
    }

    public void returnToHome()
    {
        cur_level = 122;
        Application.LoadLevelAsync("loading");
    }

    public void closeWaiting_()
    {
        if (waitingPanel != null)
        {
            GameObject.Destroy(waitingPanel);
            waitingPanel = null;
        }
    }

    #endregion

    #region Avatar
    /// <summary>
    /// Per avatar type, defaulting to 1 when nothing is saved.
    /// </summary>
    public static int GetStep(int avatarType)
    {
        return PlayerPrefs.GetInt("step" + avatarType, 1);
    }

    public static void SetStep(int count, int avatarType)
    {
        PlayerPrefs.SetInt("step" + avatarType, count);
    }

    #endregion

    #region 对话系统

    //调用一个友情提示
    public  void showTip(int id)
    {
        if (tipPanelOBJ == null)
        {
            tipPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel", GameObject.Find("Canvas_ui/Root").transform);
        }
        tipPanelOBJ.GetComponent<showTipPanel>().showTalk(id);
    }

    public void showTip(int id,float showTime, showTipPanel_new.OverCallback cb = null)
    {
        if (tipPanelOBJ == null)
        {
            tipPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel_new", GameObject.Find("Canvas_ui/Root").transform);
        }
        tipPanelOBJ.GetComponent<showTipPanel_new>().showTalk(id, showTime, cb);
    }

    public static void SetPassLevel(int level)
    {
        PlayerPrefs.SetInt("isPassLevel" + level, 1);
    }

    public static bool GetPassLevel(int level)
    {
        if (PlayerPrefs.GetInt("isPassLevel" + level, 0) == 1)
            return true;
        else
            return false;
    }
    //显示对话界面
    public void showTalk(int id, readMessagePanel.talkOverCallback CB = null, string root = "Canvas_talk/Root")
    {
        print(11);
        if (talkPanelOBJ != null)
        {
            talkPanelOBJ.GetComponent<readMessagePanel>().close();
            GameObject.DestroyObject(talkPanelOBJ);
            talkPanelOBJ = null;
        }
        print(22);
        timerManager.GetInstance().addTimer(0.1f, (int timerID, System.Object userData) =>
        {
            print(33);
            talkPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/talkPanel", GameObject.Find(root).transform);
            talkPanelOBJ.GetComponent<readMessagePanel>().showTalk(id, CB);
        });
    }
    //显示选择界面
    public  void showSele(int id, readSeleInfoPanel.seleOverCallback CB = null, int seleNumb = 4)
    {
        SelePanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/selePanel", GameObject.Find("Canvas_talk/Root").transform);
        SelePanelOBJ.GetComponent<readSeleInfoPanel>().showTalk(id, CB, seleNumb);
    }

    //显示升级提示
    public void showUpdataSJ()
    {
        if(UpdataSJ == null)
        {
        UpdataSJ = PanelManager.GetInstance().LoadOther("Prefabs/public/UpdataSJ", GameObject.Find("Canvas_ui/Root").transform);
        }
    }
    /// <summary>
    /// Loads the sleep panel, then passes id as timer user data so showTipOBJ can show that tip
    /// after time elapses.
    /// </summary>
    public void showSelep(int id, float time)
    {
        
        PanelManager.GetInstance().LoadOther("Prefabs/public/sleepPanel", GameObject.Find("Canvas_ui/Root").transform);//
        timerManager.GetInstance().addTimer(time, showTipOBJ, id);//
    }
    void showTipOBJ(int id, System.Object obj)
    {
        // The user data must be the boxed int from showSelep, or the cast throws.
        showTip((int)obj);
    }
    #endregion

    //协程

    IEnumerator closeCoro(int second)
    {
        // Closes only the panel shown with this delay, not a newer one from a later showWaiting.
        GameObject panel = waitingPanel;
        yield return new WaitForSeconds(second);
        if (waitingPanel == panel)
            closeWaiting_();
    }

    public void goToWB()
    {
        Application.OpenURL("http://weibo.com/examplestudio");
    }
    public void goToPJ()
    {
        if(isChinaAPP)
            Application.OpenURL("http://www.studio.example");
        else
        Application.OpenURL("market://details?id=com.example.game");
    }
    public void moGame()
    {
        if(isChinaAPP)
            Application.OpenURL("http://www.studio.example");
        else
        Application.OpenURL("http://www.studio.example");
    }


    #region 点击物体触发的事件
    /// <summary>
    /// Sets the name's own flag to 1 and appends the name to the comma list in "allEvent", which
    /// deleAllEvent later walks. Calling it twice with the same name appends it twice.
    /// </summary>
    public void setEventIsOk(string name)
    {
        string allClipItems = PlayerPrefs.GetString("allEvent", "");

        if (allClipItems == "")
            allClipItems = name;
        else
            allClipItems = allClipItems + "," + name;

        PlayerPrefs.SetString("allEvent", allClipItems);

        PlayerPrefs.SetInt(name, 1);
    }
    public bool GetEventIsOk(string name)
    {
        if (PlayerPrefs.GetInt(name, 0) != 0)
            return true;
        else
            return false;
    }
    //删除 可点击物体的记录

    public void deleAllEvent()
    {
        // Deletes every key recorded by setEventIsOk, then the list itself.
        string allEvent = PlayerPrefs.GetString("allEvent", "");

        string[] strarr = allEvent.Split(',');

        foreach (string str in strarr)
            PlayerPrefs.DeleteKey(str);

        PlayerPrefs.DeleteKey("allEvent");
    }

    #endregion

    #region 屏幕遮罩

    public void showDead(int toscreen, int talkId,string st1, float flo)
    {
        // Loads a new black-screen overlay under Canvas_scene/PanelRoot and forwards all four
        // arguments to it.
        GameObject go = PanelManager.GetInstance().LoadOther("Prefabs/public/BlackScreen", GameObject.Find("Canvas_scene/PanelRoot").transform);
        go.GetComponent<BlackScreen>().show(toscreen,talkId,st1, flo);
    }
    #endregion

    #region 关卡，物体事件
    public void showCJ(string cjName)
    {
    }

    public void showCLP(string cjName)
    {
        // The panel is shown only the first time regestCLPKey records the name.
        if(regestCLPKey(cjName))
        {
            GameObject go = PanelManager.GetInstance().LoadOther("Prefabs/public/CLPPanel", GameObject.Find("Canvas_talk/Root").transform);
            go.GetComponent<getCLPPanel>().show(cjName);
        }
    }

    /// <summary>
    /// Returns false if the id already appears in the comma list. The check is a substring match on
    /// the whole string, so "key1" counts as present once "key12" is recorded.
    /// </summary>
    bool regestCLPKey(string id_string)
    {
        string allClipItems = PlayerPrefs.GetString("allclpItems", "");

        if (allClipItems.Contains(id_string))
            return false;

        if (allClipItems == "")
            allClipItems = id_string;
        else
            allClipItems = allClipItems + "," + id_string;

        PlayerPrefs.SetString("allclpItems", allClipItems);
        return true;
    }
    //记录已经结束的事件
    public void regestEndEventKey(string id_string)
    {
        string allClipItems = PlayerPrefs.GetString("EndEventKey", "");

        if (allClipItems.Contains(id_string))
            return;

        if (allClipItems == "")
            allClipItems = id_string;
        else
            allClipItems = allClipItems + "," + id_string;

        PlayerPrefs.SetString("EndEventKey", allClipItems);
    }
    bool regestKey(string id_string)
    {
        string allClipItems = PlayerPrefs.GetString("CJManagerText", "");

        if (allClipItems.Contains(id_string))
            return false;

        if (allClipItems == "")
            allClipItems = id_string;
        else
            allClipItems = allClipItems + "," + id_string;

        PlayerPrefs.SetString("CJManagerText", allClipItems);
        return true;
    }


    /// <summary>
    /// Counts watched videos in "lookVedioAD_time" and calls showCJ with a name on the 2nd, 4th and
    /// 6th view; other counts do nothing.
    /// </summary>
    public void lookVedioAD()
    {
        int times = PlayerPrefs.GetInt("lookVedioAD_time", 0);
        times++;
        PlayerPrefs.SetInt("lookVedioAD_time", times);

        if (times == 2)
            GetInstance().showCJ("天降提示");
        else if (times == 4)
            GetInstance().showCJ("神仙救我");
        else if (times == 6)
            GetInstance().showCJ("视频达人");
    }
    #endregion
}
