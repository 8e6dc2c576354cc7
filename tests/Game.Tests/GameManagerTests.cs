using System.Collections.Generic;
using AnalyticsService;
using BillingService;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameManagerTests : GameTest
{
    /// <summary>
    /// Path of the message box clone; only one is open at a time, so its text and buttons are found
    /// under this path.
    /// </summary>
    const string Message = "Canvas_ui/Root/messageBox(Clone)";

    [Fact]
    public void TheThirdLaunchAsksForARatingWhoseOkOpensTheStorePage()
    {
        // Saved data outlives Host.Reset, so the launch count grows across the loop and only the
        // third launch opens the rating message.
        for (int launch = 1; launch <= 3; launch++)
        {
            Host.Reset();
            LevelScene();
            StartGame();
            Assert.Equal(launch == 3, Shown(Message));
        }
        Assert.Equal("给个评价吧！", TextAt(Message + "/message"));
        // Ok opens the store page, and the box is gone after the next frame.
        Tap(Message + "/ok");
        Assert.Equal(new[] { "market://details?id=com.example.game" }, Host.OpenedURLs);
        Host.Frame();
        Assert.False(Shown(Message));
    }

    [Fact]
    public void WithNoNetworkTheNoNetworkPanelShowsOnce()
    {
        LevelScene();
        Application.internetReachability = NetworkReachability.NotReachable;
        StartGame();
        Host.Run(5);
        // Children are counted, as a path lookup finds only one match and would hide a second
        // panel.
        int panels = 0;
        foreach (Transform t in GameObject.Find("Canvas_ui/Root").transform)
            if (t.name == "NoNetPanel(Clone)") panels++;
        Assert.Equal(1, panels);
    }

    [Fact]
    public void StartReadsTheUpdateConfigAndShowsTheChinaPanelOnAChineseSystem()
    {
        LevelScene();
        // The body holds a version line and an apk URL line with a trailing space, and
        // updata_apkURL is expected without that space.
        GameManager.updataURL = LocalServer("2.1\nhttp://127.0.0.1/game.apk \n");
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        StartGame();
        Assert.True(Host.Until(() => GameManager.updata_apkURL != ""));
        Assert.Equal("http://127.0.0.1/game.apk", GameManager.updata_apkURL);
        // Within a second the China panel opens and isInChina is saved as 1.
        Host.Run(1);
        Assert.True(Shown("Canvas_ui/Root/gotoChina(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("isInChina"));
    }

    [Fact]
    public void LevelsLoadTheirSceneUnlockTheNextAndReportTheMission()
    {
        GameManager gm = StartGame();
        GameManager.cur_level = 4;
        // Passing level 5 from level 4 sets level 5's state to 1, leaves 6 at 0, makes 5 the
        // current level and loads the loading scene; analytics gets completed and then begin for
        // level 5.
        GameManager.passLevel(5);
        Assert.Equal(1, GameManager.GetLevelState(5));
        Assert.Equal(0, GameManager.GetLevelState(6));
        Assert.Equal(5, gm.GetCurLevel());
        Assert.Equal("loading", Host.LoadedScene);
        Assert.Equal(new[] { "completed 第5关游戏", "begin 第5关游戏" }, MissionAnalytics.Reports);

        // passLevel_sly3 sets the same state but loads Passloading instead.
        GameManager.passLevel_sly3(6);
        Assert.Equal(1, GameManager.GetLevelState(6));
        Assert.Equal("Passloading", Host.LoadedScene);

        // clear stores curPassLevel from the current level: 0 after the passes above, 1 once the
        // level is 1.
        gm.clear();
        Assert.Equal(0, PlayerPrefs.GetInt("curPassLevel"));
        GameManager.cur_level = 1;
        gm.clear();
        Assert.Equal(1, PlayerPrefs.GetInt("curPassLevel"));

        // goHome sets the level to 122, remembers the scene to go to and reports level 1 as
        // failed; the manager still exists after the next frame.
        gm.goHome("shop");
        Assert.Equal(122, GameManager.cur_level);
        Assert.Equal("shop", GameManager.wantGoToSceneName);
        Assert.Equal("failed 第1关游戏: 主动返回首页", MissionAnalytics.Reports[2]);
        Host.Frame();
        Assert.True(gm != null);
        GameManager.cur_level = 3;
        // returnToHome at level 3 also sets 122 but adds no report.
        gm.returnToHome();
        Assert.Equal(122, GameManager.cur_level);
        Assert.Equal(3, MissionAnalytics.Reports.Count);

        // Loading level 30 sets the pass-over flag to 1, and SetPassLevel marks only the level it
        // is given.
        gm.loadLevel(30);
        Assert.Equal(1, gm.GetIsPassOver());
        GameManager.SetPassLevel(3);
        Assert.True(GameManager.GetPassLevel(3));
        Assert.False(GameManager.GetPassLevel(4));
    }

    [Fact]
    public void GoldReachesItsListenersAndLabelsAndTipsTheirs()
    {
        LevelScene();
        GameManager gm = StartGame();
        // The home panel and its gold label are made, so both gold labels can be checked.
        homePanel home = Make<homePanel>("Canvas_ui/home");
        Make("Canvas_ui/home/gold", typeof(Text));
        int goldCalls = 0, tipCalls = 0;
        gm.AddEvent_gold(() => goldCalls++);
        gm.AddEvent_tip(() => tipCalls++);
        // setGoldCount adds its argument: 12 then -5 leaves 7, and each of the two changes calls
        // the gold listener once.
        gm.AddGold(12);
        gm.setGoldCount(-5);
        Assert.Equal(7, gm.getGoldCount());
        Assert.Equal(2, goldCalls);
        Assert.Equal("7", TextAt("Canvas_ui/home/gold"));
        // The gold button label in the item bar shows the same count with an X in front.
        Assert.Equal("X7", TextAt("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text"));
        // Tips start at 3, so adding 2 gives 5 and calls the tip listener once.
        gm.ChangeTipsCount(2);
        Assert.Equal(5, gm.getTipsCount());
        Assert.Equal(1, tipCalls);
    }

    [Fact]
    public void HintPagesAreKeptAndBoughtPagesCounted()
    {
        GameManager gm = StartGame();
        GameManager.cur_level = 3;
        // At level 3 the page list holds 12 flags.
        gm.setHaveOverPage();
        Assert.Equal(12, gm.hasOverPage.Count);
        // changeCurPage(2) is saved: after a reset and a new start only index 1 is flagged.
        gm.changeCurPage(2);
        Host.Reset();
        gm = StartGame();
        gm.setHaveOverPage();
        Assert.Equal(new[] { 1 }, Indexes(gm.hasOverPage));

        int calls = 0;
        gm.AddEvent_buyPage(() => calls++);
        // With cur_level 3, the Tips4_3 pref makes page 4 the one bought page; allTip at 1 counts
        // all 12; each SetbuyPageCount call raises the listener once.
        PlayerPrefs.SetInt("Tips4_3", 1);
        gm.SetbuyPageCount();
        Assert.Equal(new List<int> { 4 }, gm.buyPageCount);
        PlayerPrefs.SetInt("allTip", 1);
        gm.SetbuyPageCount();
        Assert.Equal(12, gm.buyPageCount.Count);
        Assert.Equal(2, calls);
    }

    /// <summary>
    /// Indexes of the true flags, so false, true gives { 1 }.
    /// </summary>
    static List<int> Indexes(List<bool> flags)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < flags.Count; i++) if (flags[i]) list.Add(i);
        return list;
    }

    [Fact]
    public void HelpOpensFreeOrForFiveGoldElseTheStoreOrAPurchase()
    {
        LevelScene();
        GameManager gm = StartGame();
        // At level 1 help opens at no cost.
        gm.reqHelp12();
        Assert.True(Shown("Canvas_ui/Root/helpPanel(Clone)"));
        Object.Destroy(GameManager.helpPanelOBJ);

        // At level 3 with 6 gold, help costs 5: 1 gold is left, the first-tip flag of level 3 is
        // set and the help panel opens.
        GameManager.cur_level = 3;
        gm.AddGold(6);
        gm.reqHelp12();
        Assert.Equal(1, gm.getGoldCount());
        Assert.True(gm.GetFristTips(3));
        Assert.True(GameManager.helpPanelOBJ != null);
        Object.Destroy(GameManager.helpPanelOBJ);

        // At level 4 the 1 gold left is too little, so the store opens instead.
        GameManager.cur_level = 4;
        gm.reqHelp12();
        Assert.True(Shown("Canvas_ui/Root/storePanel(Clone)"));
        gm.SetCurLevel(4);
        // reqHelp11 asks the store for tips_4; while unpaid it opens no help panel and leaves no
        // waiting panel.
        gm.reqHelp11();
        Assert.Equal(new[] { "tips_4" }, AppStore.Requests);
        Assert.True(GameManager.helpPanelOBJ == null);
        Assert.True(GameManager.waitingPanel == null);

        // Once tips_4 is paid, all tips of level 4 are given and the help panel opens.
        AppStore.SetPaid("tips_4");
        gm.reqHelp11();
        Assert.True(gm.GetAllTips(4));
        Assert.True(Shown("Canvas_ui/Root/helpPanel(Clone)"));
    }

    [Fact]
    public void PaidPurchasesGiveTheirProductAndUnpaidOnesNothing()
    {
        LevelScene();
        GameManager gm = StartGame();
        seleLevelPanel levels = Make<seleLevelPanel>("Canvas_ui/levels");
        // Unpaid, none of the three purchases changes anything, and no waiting panel is left.
        gm.buyAllHelp();
        GameManager.BuyAD();
        gm.BuyProduct(PayManager.LevelUnlock);
        Assert.False(gm.GetAllTip_allGame());
        Assert.Equal(0, PlayerPrefs.GetInt("ads"));
        Assert.Equal(0, GameManager.GetLevelState(29));
        Assert.True(GameManager.waitingPanel == null);

        // Paid, all-game tips are set, the ads pref becomes 1, ADBG is hidden, level 29's state
        // becomes 1, and again no waiting panel is left.
        AppStore.SetPaid("all_tips2");
        AppStore.SetPaid("remove_ad");
        AppStore.SetPaid(PayManager.LevelUnlock);
        gm.buyAllHelp();
        GameManager.BuyAD();
        gm.BuyProduct(PayManager.LevelUnlock);
        Assert.True(gm.GetAllTip_allGame());
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        Assert.False(Shown("Canvas_ui/ADBG"));
        Assert.Equal(1, GameManager.GetLevelState(29));
        Assert.True(GameManager.waitingPanel == null);
    }

    [Fact]
    public void OneMessageAtATimeItsOkRunsTheCallbackAndFreesTheSlot()
    {
        LevelScene();
        GameManager gm = StartGame();
        int oks = 0;
        // Only one message shows at a time: the second message and the unlock box asked for while
        // it is open are dropped, so only the first ok callback runs.
        gm.showMessage("a", "first", () => oks++);
        gm.showMessage("b", "second", () => oks += 10);
        gm.showUnLockBox(7);
        Assert.Equal("first", TextAt(Message + "/message"));
        Tap(Message + "/ok");
        Host.Frame();
        Assert.Equal(1, oks);
        // With the slot free, the unlock box opens as a messageBoxPanel, and its ok asks the store
        // for the level unlock.
        gm.showUnLockBox(7);
        Assert.Equal("第7关未解锁", TextAt("Canvas_ui/Root/messageBoxPanel(Clone)/message"));
        Tap("Canvas_ui/Root/messageBoxPanel(Clone)/ok");
        Assert.Equal(new[] { PayManager.LevelUnlock }, AppStore.Requests);
        Host.Frame();
        // After a frame, a new message shows again.
        gm.showMessage("c", "third");
        Assert.Equal("third", TextAt(Message + "/message"));
    }

    [Fact]
    public void TipsTalksAndChoicesShowTheirTextAndCallBack()
    {
        LevelScene();
        GameManager gm = StartGame();
        // showTip with only a number opens tipPanel, which a tap closes.
        gm.showTip(26);
        Assert.Equal("提示", TextAt("Canvas_ui/Root/tipPanel(Clone)/text"));
        Tap("Canvas_ui/Root/tipPanel(Clone)");
        Host.Frame();
        bool tipOver = false;
        // With a count and a callback it opens tipPanel_new, which closes itself after about a
        // second and runs the callback.
        gm.showTip(336, 1, () => tipOver = true);
        Assert.Equal("获得1个提示", TextAt("Canvas_ui/Root/tipPanel_new(Clone)/text"));
        Host.Run(1.1f);
        Assert.True(tipOver);
        Assert.False(Shown("Canvas_ui/Root/tipPanel_new(Clone)"));

        int talks = 0;
        // The talk panel does not show at once; when it is tapped, only the second talk's callback
        // has run, so talks is 10, not 11.
        gm.showTalk(26, () => talks++);
        Assert.False(Shown("Canvas_talk/Root/talkPanel(Clone)"));
        Host.Run(0.2f);
        gm.showTalk(336, () => talks += 10);
        Host.Run(0.2f);
        Assert.Equal("获得1个提示", TextAt("Canvas_talk/Root/talkPanel(Clone)/text"));
        Tap("Canvas_talk/Root/talkPanel(Clone)");
        Assert.Equal(10, talks);

        int chosen = 0;
        // With 2 choices only sele1 and sele2 show, and tapping one passes its number.
        gm.showSele(26, sele => chosen = sele, 2);
        Assert.False(Shown("Canvas_talk/Root/selePanel(Clone)/sele3"));
        Tap("Canvas_talk/Root/selePanel(Clone)/sele2");
        Assert.Equal(2, chosen);

        // The black screen shows its text; after about 1.2 seconds scene 3 is current and the talk
        // panel shows the text of 336.
        gm.showDead(3, 336, "黑屏", 1);
        Assert.Equal("黑屏", TextAt("Canvas_scene/PanelRoot/BlackScreen(Clone)/text"));
        Host.Run(1.2f);
        Assert.Equal(3, gm.GetCurScene());
        Assert.Equal("获得1个提示", TextAt("Canvas_talk/Root/talkPanel(Clone)/text"));
    }

    [Fact]
    public void OtherPanelsOpenFromTheirPrefabsAndTheLinksOpenTheirUrls()
    {
        LevelScene();
        GameManager gm = StartGame();
        // Once the first CLP panel for a key is destroyed, the same key opens nothing more.
        gm.showCLP("g5_key");
        Object.Destroy(GameObject.Find("Canvas_talk/Root/CLPPanel(Clone)"));
        Host.Frame();
        gm.showCLP("g5_key");
        Assert.False(Shown("Canvas_talk/Root/CLPPanel(Clone)"));
        // Asking for UpdataSJ twice leaves a single instance under Root.
        gm.showUpdataSJ();
        gm.showUpdataSJ();
        gm.showStore();
        gm.showVoicePanel();
        gm.showFristPay();
        gm.showSelep(26, 5);
        // FirstPayPanel sits under Canvas_ui itself, the other panels under Root.
        foreach (string panel in new[] { "Root/UpdataSJ", "Root/storePanel", "Root/voicePanel", "FirstPayPanel", "Root/sleepPanel" })
            Assert.True(Shown("Canvas_ui/" + panel + "(Clone)"), panel);
        Assert.Single(GameObject.Find("Canvas_ui/Root").GetComponentsInChildren<Transform>(), t => t.name == "UpdataSJ(Clone)");

        // The waiting panel closes itself after its 2 seconds.
        gm.showWaiting(2);
        Assert.True(Shown("Canvas_ui/Root/waiting(Clone)"));
        Host.Run(2.1f);
        Assert.False(Shown("Canvas_ui/Root/waiting(Clone)"));

        // Each link opens its URL, recorded in call order.
        gm.goToPJ();
        gm.goToWB();
        gm.moGame();
        Assert.Equal(new[] { "market://details?id=com.example.game", "http://weibo.com/examplestudio", "http://www.studio.example" }, Host.OpenedURLs);
    }

    [Fact]
    public void EventsAreKeptInPlayerPrefsUntilAllAreDeleted()
    {
        // No scene or StartGame is needed, as the events are kept in PlayerPrefs.
        GameManager gm = GameManager.GetInstance();
        gm.setEventIsOk("g3_box");
        gm.setEventIsOk("g4_door");
        // Registering the same end key twice still stores just end1.
        gm.regestEndEventKey("end1");
        gm.regestEndEventKey("end1");
        Assert.True(gm.GetEventIsOk("g4_door"));
        Assert.Equal("end1", PlayerPrefs.GetString("EndEventKey"));
        // deleAllEvent clears every event flag set above.
        gm.deleAllEvent();
        Assert.False(gm.GetEventIsOk("g3_box"));
        Assert.False(gm.GetEventIsOk("g4_door"));
    }
}
