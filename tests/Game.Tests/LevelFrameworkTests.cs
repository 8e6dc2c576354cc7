using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFrameworkTests : GameTest
{
    /// <summary>
    /// Level 22's code lock: three wheels of three digits, answer 2-3-1; solved, it hides itself and
    /// opens the drawer.
    /// </summary>
    static g22_mima CodeLock()
    {
        LevelScene();
        baseGuizi drawer = Make<baseGuizi>("Canvas_scene/PanelRoot/drawer");
        drawer.saveOpenInfoKey = "g22_drawer";
        drawer.LevelInGame = 22;
        drawer.gameObject.SetActive(false);
        return Puzzle<g22_mima>("Canvas_scene/PanelRoot/mima", codeLock =>
        {
            codeLock.saveOpenInfoKey = "g22_lock";
            codeLock.DefaultValue = true;
            codeLock.LevelInGame = 22;
            codeLock.answer = new[] { 2, 3, 1 };
            codeLock.btns = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                codeLock.btns[i] = Make("Canvas_scene/PanelRoot/mima/" + (i + 1), typeof(Image)).transform;
                for (int d = 0; d < 3; d++) Make("Canvas_scene/PanelRoot/mima/" + (i + 1) + "/" + d, typeof(Image));
            }
            codeLock.openOBJ = new[] { drawer.transform };
            codeLock.closeOBJ = new[] { codeLock.transform };
        });
    }

    [Fact]
    public void SolvedLockOpensTheDrawerAndANewSceneShowsItAgain()
    {
        CodeLock();
        Host.Frame();
        foreach (string wheel in new[] { "1", "1", "2", "2", "3" })
            Tap("Canvas_scene/PanelRoot/mima/" + wheel);
        Assert.False(Shown("Canvas_scene/PanelRoot/drawer"));
        Assert.True(Shown("Canvas_scene/PanelRoot/mima/2/1") && !Shown("Canvas_scene/PanelRoot/mima/2/0"));

        Tap("Canvas_scene/PanelRoot/mima/2");
        Assert.True(Shown("Canvas_scene/PanelRoot/drawer"));
        Assert.False(Shown("Canvas_scene/PanelRoot/mima"));

        Host.Reset();
        CodeLock();
        Host.Frame();
        Assert.True(Shown("Canvas_scene/PanelRoot/drawer"));
        Assert.False(Shown("Canvas_scene/PanelRoot/mima"));
    }

    [Fact]
    public void OnOpenNeedsNoCheckAndOtherCheckWaitsForCanOpNeed()
    {
        GameObject power = Make("Canvas_scene/PanelRoot/power");
        power.SetActive(false);
        Transform door = Make("Canvas_scene/PanelRoot/door").transform;
        door.gameObject.SetActive(false);
        g22_mima codeLock = CodeLock();
        codeLock.canOpNeed = new[] { power.transform };
        codeLock.openOBJ = new[] { door };
        Host.Frame();
        codeLock.OtherCheck();
        Assert.False(Shown("Canvas_scene/PanelRoot/door"));
        codeLock.onOpen();
        Assert.True(Shown("Canvas_scene/PanelRoot/door"));
    }

    /// <summary>
    /// Level 8's battery box: a battery held and selected in the bar goes into the tapped slot.
    /// </summary>
    static g8_fangdianchi BatteryBox()
    {
        GameManager.cur_level = 8;
        LevelScene();
        baseGuizi lid = Make<baseGuizi>("Canvas_scene/PanelRoot/lid");
        lid.gameObject.SetActive(false);
        return Puzzle<g8_fangdianchi>("Canvas_scene/PanelRoot/box", box =>
        {
            box.LevelInGame = 8;
            box.answer = new[] { "g8_hong", "g8_lan", "", "" };
            box.btns = new Transform[4];
            box.shows = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                box.btns[i] = Make("Canvas_scene/PanelRoot/box/slot" + i).transform;
                box.shows[i] = box.btns[i];
                foreach (string battery in new[] { "g8_hong", "g8_lan" })
                    Make("Canvas_scene/PanelRoot/box/slot" + i + "/" + battery, typeof(Image));
            }
            box.openOBJ = new[] { lid.transform };
        });
    }

    [Fact]
    public void BatteriesPlacedFromTheBarSolveTheBoxAndStayPlacedInANewScene()
    {
        BatteryBox();
        gameSceneManager scene = gameSceneManager.instance;
        Host.Frame();
        foreach (string battery in new[] { "g8_hong", "g8_lan" })
        {
            scene.getItem(null, battery);
            SQLManager.GetInstance().ChangeGetItemState(battery, 8, true);
        }
        Assert.Equal(new[] { "g8_hong", "g8_lan" }, uiManager.instance.itemListName);

        Tap("Canvas_ui/Root/itemBar/g8_hong");
        Assert.Equal("g8_hong", scene.GetSelectOBJ().name);
        Tap("Canvas_ui/Root/itemBar/g8_hong");
        Assert.Null(scene.GetSelectOBJ());
        Tap("Canvas_ui/Root/itemBar/g8_hong");
        Tap("Canvas_scene/PanelRoot/box/slot0");
        Tap("Canvas_ui/Root/itemBar/g8_lan");
        Tap("Canvas_scene/PanelRoot/box/slot1");
        Host.Run(0.6f);
        Assert.Empty(uiManager.instance.itemListName);
        Assert.Null(scene.GetSelectOBJ());
        Assert.True(Shown("Canvas_scene/PanelRoot/box/slot0/g8_hong"));
        Assert.True(Shown("Canvas_scene/PanelRoot/lid"));

        Host.Reset();
        BatteryBox();
        Host.Frame();
        Assert.True(Shown("Canvas_scene/PanelRoot/box/slot1/g8_lan"));
        Assert.False(Shown("Canvas_scene/PanelRoot/box/slot1/g8_hong"));
    }

    [Fact]
    public void ABatteryTakenBackIsHeldAgainInANewScene()
    {
        BatteryBox();
        gameSceneManager scene = gameSceneManager.instance;
        Host.Frame();
        scene.getItem(null, "g8_hong");
        SQLManager.GetInstance().ChangeGetItemState("g8_hong", 8, true);
        Tap("Canvas_ui/Root/itemBar/g8_hong");
        Tap("Canvas_scene/PanelRoot/box/slot2");
        Host.Run(0.6f);
        Tap("Canvas_scene/PanelRoot/box/slot2");
        Assert.Equal(new[] { "g8_hong" }, uiManager.instance.itemListName);

        Host.Reset();
        BatteryBox();
        Host.Frame();
        Assert.Equal(new[] { "g8_hong" }, uiManager.instance.itemListName);
        Assert.True(Shown("Canvas_ui/Root/itemBar/g8_hong/daoju"));
        Assert.False(Shown("Canvas_scene/PanelRoot/box/slot2/g8_hong"));
    }

    [Fact]
    public void TapsAndPressesReachTheCallbacksUntilTheirComponentIsDestroyed()
    {
        GameManager.cur_level = 17;
        LevelScene();
        g10_door door = Puzzle<g10_door>("Canvas_scene/PanelRoot/door", p =>
        {
            p.lun = Make("Canvas_scene/PanelRoot/door/lun").transform;
            p.gun1 = Make("Canvas_scene/PanelRoot/door/gun1").transform;
            p.gun2 = Make("Canvas_scene/PanelRoot/door/gun2").transform;
        });
        Puzzle<g17_hongwaixian>("Canvas_scene/PanelRoot/letters", p =>
        {
            p.btns = Make("Canvas_scene/PanelRoot/letters/btns").transform;
            p.shows = Make("Canvas_scene/PanelRoot/letters/shows").transform;
            foreach (string letter in new[] { "i", "w", "n" }) Make("Canvas_scene/PanelRoot/letters/shows/" + letter);
            Make("Canvas_scene/PanelRoot/letters/btns/2");
        });
        Host.Frame();
        for (int turn = 0; turn < 5; turn++)
        {
            Tap("Canvas_scene/PanelRoot/door/lun");
            if (turn != 2) Host.Run(0.6f);
        }
        Assert.Equal(270, door.lun.localEulerAngles.z, 1);
        Assert.Equal(-270, door.gun1.localPosition.x, 1);

        Host.Press(GameObject.Find("Canvas_scene/PanelRoot/letters/btns/2"));
        Assert.False(Shown("Canvas_scene/PanelRoot/letters/shows/n"));
        Assert.True(GameManager.GetInstance().hasOverPage[7]);
        Host.Release(GameObject.Find("Canvas_scene/PanelRoot/letters/btns/2"));
        Assert.True(Shown("Canvas_scene/PanelRoot/letters/shows/n"));
    }

    [Fact]
    public void TimersFireOnFrameTimeWithTheirDataAndEndWithTheirOwner()
    {
        LevelScene();
        GameManager.GetInstance().showSelep(26, 2);
        Host.Run(1.9f);
        Assert.False(Shown("Canvas_ui/Root/tipPanel(Clone)"));
        Host.Run(0.2f);
        Assert.Equal("提示", GameObject.Find("Canvas_ui/Root/tipPanel(Clone)/text").GetComponent<Text>().text);

        Transform lamps = Make("Canvas_scene/PanelRoot/lamps").transform;
        g18_dianliang game = Puzzle<g18_dianliang>("Canvas_scene/PanelRoot/game", p =>
        {
            p.showSpeed = 0.5f;
            p.showTime = 30;
            p.successNum = p.failedNum = 100;
            p.btns = new Transform[20];
            for (int i = 0; i < 20; i++)
            {
                p.btns[i] = Make("Canvas_scene/PanelRoot/lamps/" + i).transform;
                for (int j = 0; j < 4; j++) Make("Canvas_scene/PanelRoot/lamps/" + i + "/" + j, typeof(Image));
            }
        });
        Host.Run(1.2f);
        Assert.Equal(3, Lit(lamps));
        Object.Destroy(game.gameObject);
        Host.Run(2f);
        Assert.Equal(3, Lit(lamps));
    }

    static int Lit(Transform lamps)
    {
        int lit = 0;
        foreach (Transform button in lamps)
            foreach (Transform lamp in button)
                if (lamp.gameObject.activeSelf) lit++;
        return lit;
    }

    [Fact]
    public void AFailedPanelClosesThroughGuiziContlAndTheLampGridCountsIt()
    {
        GameManager.cur_level = 27;
        LevelScene();
        g27_dianliang grid = Puzzle<g27_dianliang>("Canvas_scene/PanelRoot/grid", p =>
        {
            p.sceneInGame = 2;
            p.btns = Make("Canvas_scene/PanelRoot/grid/rows").transform;
            Make("Canvas_scene/PanelRoot/grid/rows/1/1/lamp");
        });
        guiziContl panel = Make<guiziContl>("Canvas_scene/PanelRoot/wires");
        panel.guiziID = 4;
        panel.sceneInGame = 2;
        baseGuizi failed = Make<baseGuizi>("Canvas_scene/PanelRoot/failed");
        failed.gameObject.SetActive(false);
        Puzzle<g21_chaidan>("Canvas_scene/PanelRoot/wires/cut", p =>
        {
            p.answer = new[] { 1 };
            p.btns = new[] { Make("Canvas_scene/PanelRoot/wires/cut/1").transform, Make("Canvas_scene/PanelRoot/wires/cut/2").transform };
            p.shows = new[] { Make("Canvas_scene/PanelRoot/wires/cut/cut1").transform, Make("Canvas_scene/PanelRoot/wires/cut/cut2").transform };
            p.failedOpen = failed.transform;
            p.failedClosePanal = panel.transform;
        });
        Host.Frame();
        Tap("Canvas_scene/PanelRoot/grid/rows/1/1");
        Assert.False(grid.btns.Find("1/1/lamp").gameObject.activeSelf);

        Tap("Canvas_scene/PanelRoot/wires/cut/2");
        Assert.True(Shown("Canvas_scene/PanelRoot/failed"));
        Host.Run(2.5f);
        Assert.False(Shown("Canvas_scene/PanelRoot/wires"));
        Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(27, 2, 4));

        Tap("Canvas_scene/PanelRoot/grid/rows/1/1");
        Assert.True(grid.btns.Find("1/1/lamp").gameObject.activeSelf);
    }

    [Fact]
    public void AnAddedCollectibleShowsItsPanelOnceAndOpens()
    {
        LevelScene();
        Transform shelf = Make("Canvas_scene/PanelRoot/shelf").transform;
        shelf.gameObject.SetActive(false);
        Puzzle<AddCLP>("Canvas_scene/PanelRoot/clp", p => { p.itemName = "g3_coin"; p.openOBJ = new[] { shelf }; });
        Host.Frame();
        Assert.Equal("g3_coin", GameObject.Find("Canvas_talk/Root/CLPPanel(Clone)/name").GetComponent<Text>().text);
        Assert.True(Shown("Canvas_scene/PanelRoot/shelf"));
        Tap("Canvas_talk/Root/CLPPanel(Clone)");
        Host.Frame();
        Puzzle<AddCLP>("Canvas_scene/PanelRoot/clp2", p => p.itemName = "g3_coin");
        Host.Frame();
        Assert.False(Shown("Canvas_talk/Root/CLPPanel(Clone)"));
    }

    [Fact]
    public void TheWaterJugsReach300AndGiveThe300Item()
    {
        GameManager.cur_level = 2;
        gameSceneManager scene = LevelScene();
        Make("Canvas_scene/PanelRoot/jugs", typeof(CanScript), typeof(ShampooScript));
        FillWaterController water = Make<FillWaterController>("Canvas_scene/PanelRoot/faucet");
        water.CanFill = water.CanPour = water.ShampooFill = water.ShampooPour = Make("Canvas_scene/PanelRoot/pouring");
        water.returnBtn = Make("Canvas_scene/PanelRoot/return");
        FillGameController can = Make("Canvas_scene/PanelRoot/can", typeof(Image), typeof(FillGameController)).GetComponent<FillGameController>();
        can.CanFill = can.ShampooFill = water.CanFill;
        can.Return = water.returnBtn;
        water.CanFill.SetActive(false);
        Host.Frame();
        scene.getItem(null, "g2_s10_EmptyShampooBottle");
        scene.getItem(null, "g2_s10_EmptyCan");

        void Use(string item, System.Action act)
        {
            Tap("Canvas_ui/Root/itemBar/" + item);
            act();
            Host.Run(2.4f);
        }
        void PourInto(string canState, string bottle)
        {
            can.GetComponent<Image>().sprite = Resources.Load<Sprite>("item1/" + canState);
            Use(bottle, can.Fill);
        }
        Use("g2_s10_EmptyShampooBottle", water.Fill);
        PourInto("g2_s10_EmptyCan", "g2_s10_FullShampooBottle");
        Use("g2_s10_FullCan", water.Pour);
        PourInto("g2_s10_EmptyCan", "g2_s10_HalfShampooBottle");
        Assert.Equal(new[] { "g2_s10_HalfCan", "g2_s10_EmptyShampooBottle" }, uiManager.instance.itemListName);
        Use("g2_s10_EmptyShampooBottle", water.Fill);
        can.GetComponent<Image>().sprite = Resources.Load<Sprite>("item1/g2_s10_FullCan");
        can.Fill();
        Assert.True(water.returnBtn.activeSelf);
        PourInto("g2_s10_HalfCan", "g2_s10_FullShampooBottle");
        Use("g2_s10_FullCan", water.Pour);
        PourInto("g2_s10_EmptyCan", "g2_s10_HalfShampooBottle");

        Assert.Equal(300, ShampooScript.Instance.CurrentAmount);
        Assert.Equal(new[] { "g2_s10_300Shampoo" }, uiManager.instance.itemListName);
        Assert.True(GameManager.GetInstance().hasOverPage[4]);
        Assert.True(water.returnBtn.activeSelf);
    }
}
