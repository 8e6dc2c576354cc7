/*
 * Drives each level puzzle through a freshly built level scene: a test lays out the puzzle's
 * objects under the root path P with the Kids and At helpers, hands them to the puzzle inside Lay,
 * and lets one frame pass. It then taps, presses, drags or fires triggers through Host and checks
 * the door and which objects are active. The door is recreated inactive by NewScene, so Opened
 * turns true only when a puzzle activates it. xUnit builds a new instance for each Fact, so the
 * constructor gives every test its own scene, and tests that call NewScene again check what a
 * puzzle keeps when the scene is built anew.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level puzzles, each laid out as it reads its objects and solved by taps, presses and drags;
/// a solved puzzle opens the door.
/// </summary>
public class PuzzleTests : GameTest
{
    /// <summary>
    /// Root of every puzzle under test; the paths passed to Kids, At, Taps and On are all relative
    /// to it.
    /// </summary>
    const string P = "Canvas_scene/PanelRoot/p";
    Transform door;

    public PuzzleTests()
    {
        // Every test starts from its own rebuilt scene, because xUnit constructs the class once
        // per Fact.
        NewScene();
    }

    /// <summary>The level scene again, as the next time the player enters it.</summary>
    void NewScene()
    {
        // Resets the host before rebuilding, so objects from an earlier scene are gone and only
        // state kept outside the scene objects can carry over into the new one.
        Host.Reset();
        LevelScene();
        door = Make("Canvas_scene/PanelRoot/door").transform;
        // The door starts inactive, so Opened stays false until a puzzle switches the door on.
        door.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads activeSelf rather than activeInHierarchy, so the door counts as open even while one of
    /// its parents is inactive.
    /// </summary>
    bool Opened { get { return door.gameObject.activeSelf; } }

    /// <summary>
    /// Builds a puzzle of type T at P for the given level, with the door as its object to open, and
    /// returns it after one frame has passed.
    /// </summary>
    T Lay<T>(int level, Action<T> setup) where T : baseGuizi
    {
        // The level is set before the puzzle is built, so it is already in place when the puzzle
        // starts.
        GameManager.cur_level = level;
        // openOBJ is assigned before setup runs, so a setup may still replace it.
        T puzzle = Puzzle<T>(P, p => { p.openOBJ = new[] { door }; setup(p); });
        // One frame passes, so every tap in the test reaches a puzzle that has already started.
        Host.Frame();
        return puzzle;
    }

    /// <summary>
    /// Children of the object at P/path named first, first+1 and so on, each with an Image and a
    /// Text and with sub children named 0, 1 and so on.
    /// </summary>
    static Transform[] Kids(string path, int count, int sub = 0, int first = 1)
    {
        // For example, Kids("cloth", 2, 1) makes P/cloth/1 and P/cloth/2, and gives each of them a
        // child named 0.
        Transform[] kids = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            string kid = P + "/" + path + "/" + (first + i);
            kids[i] = Make(kid, typeof(Image), typeof(Text)).transform;
            for (int j = 0; j < sub; j++) Make(kid + "/" + j, typeof(Image), typeof(Text));
        }
        return kids;
    }

    /// <summary>
    /// Makes a single object at P/path with an Image and a Text and returns its transform.
    /// </summary>
    static Transform At(string path) { return Make(P + "/" + path, typeof(Image), typeof(Text)).transform; }

    /// <summary>
    /// Names are separated by single spaces and tapped from left to right, so Taps("pants", "2 1")
    /// taps P/pants/2 and then P/pants/1; a doubled space would produce an empty name.
    /// </summary>
    static void Taps(string parent, string names)
    {
        foreach (string name in names.Split(' ')) Tap(P + "/" + parent + "/" + name);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is false both for an inactive object
    /// and for one whose parent is inactive.
    /// </summary>
    static bool On(string path) { return GameObject.Find(P + "/" + path) != null; }

    [Fact]
    public void g2_TheRightClothesOpen()
    {
        Lay<g2_wearCloth>(2, p =>
        {
            // The answer asks for cloth 2, pants 1 and shoes 2.
            p.answer = new[] { 2, 1, 2 };
            p.cloth = Kids("cloth", 2, 1);
            p.pants = Kids("pants", 2, 1);
            p.shoes = Kids("shoes", 2, 1);
            p.clothShow = Kids("show/c", 2);
            p.pantsShow = Kids("show/p", 2);
            p.shoesShow = Kids("show/s", 2);
        });
        Taps("cloth", "2");
        // Pants 2 is picked first and then pants 1; the next assertion expects the later pick to
        // replace the shown pants.
        Taps("pants", "2 1");
        Assert.False(On("show/p/2"));
        Taps("shoes", "2");
        // A correct pick is expected to show its item and also the child 0 that Kids added under
        // the chosen button.
        Assert.True(On("show/c/2") && On("cloth/2/0"));
        Assert.True(Opened);
    }

    [Fact]
    public void g3_EachDialSetByThePointerOpensAtTheCode()
    {
        g3_mimaxiang p = Lay<g3_mimaxiang>(3, g =>
        {
            // Only the first two dials must change; the other two already sit at 0, the value the
            // code needs for them.
            g.answer = new[] { 1, 2, 0, 0 };
            g.sele = Kids("sele", 4, 2);
            g.zhizhen = At("zz");
        });
        Taps("sele", "1");
        // Each dial is selected and then set by a tap on the pointer; the test expects no opening
        // after two pointer taps, and an opening after the third.
        Tap(P + "/zz");
        Taps("sele", "2");
        Tap(P + "/zz");
        Assert.False(Opened);
        Tap(P + "/zz");
        // The run lets the animations started by the last tap finish before the dial text and
        // pointer angle are read.
        Host.Run(0.6f);
        Assert.Equal("2", p.sele[1].GetChild(1).GetComponent<Text>().text);
        Assert.Equal(300, p.zhizhen.localEulerAngles.z, 1);
        Assert.True(Opened);
    }

    [Fact]
    public void g4_TheWavesNeverStartSolvedAndTheButtonsFlipThem()
    {
        g4_shengbo p = Lay<g4_shengbo>(4, g =>
        {
            g.answer = new[] { 1, 1, 1, 1 };
            g.shows = Kids("shows", 4, 2);
            g.btns = Kids("btns", 4);
        });
        // The puzzle is switched off and on twenty times, and after each restart at least one wave
        // must show its child 1, which is the state the test name calls unsolved.
        for (int i = 0; i < 20; i++)
        {
            Assert.Contains(p.shows, s => s.GetChild(1).gameObject.activeSelf);
            p.gameObject.SetActive(false);
            p.gameObject.SetActive(true);
        }
        bool third = p.shows[2].GetChild(0).gameObject.activeSelf;
        Taps("btns", "2");
        // The single tap on button 2 is expected to flip the child 0 of the third wave.
        Assert.Equal(!third, p.shows[2].GetChild(0).gameObject.activeSelf);
        // The fifteen taps follow the binary reflected Gray code over four buttons, so if each
        // button flips only its own wave, the taps pass through all sixteen on and off
        // combinations and reach the matching one from whatever start.
        Taps("btns", "1 2 1 3 1 2 1 4 1 2 1 3 1 2 1");
        Assert.True(Opened);
    }

    [Fact]
    public void g5_AllLampsLitOpen()
    {
        Lay<g5_daying>(5, p =>
        {
            p.btn = At("btn");
            p.show = At("show");
            foreach (string row in new[] { "1", "2", "3", "4" })
            {
                // Children are named row*10+1 onward, so row "3" gives 31, 32, 33 and 34, a four
                // by four grid named by row and column.
                Kids("btn", 4, 0, int.Parse(row) * 10 + 1);
                Kids("show", 4, 0, int.Parse(row) * 10 + 1);
            }
        });
        // Nine buttons are tapped without opening the door; the tenth tap, on 34, must open it.
        Taps("btn", "11 12 13 14 21 24 31 32 33");
        Assert.False(Opened);
        Taps("btn", "34");
        Assert.True(Opened);
    }

    [Fact]
    public void g5_ThePiecesSummingRightLightTheRowsAndOpen()
    {
        string[] pieces = { "9", "11", "12", "5", "8", "13", "6", "7", "16" };
        Lay<g5_dianyuan>(5, p =>
        {
            // Each piece is an object named by its number, found as the parent of a freshly made
            // "on" child, so the pieces keep the listed order and not the order of their numbers.
            p.sele = Array.ConvertAll(pieces, n => Make(P + "/sele/" + n + "/on").transform.parent);
            p.shows = Kids("shows", 9);
            foreach (Transform show in p.shows)
                foreach (string n in pieces) Make(P + "/shows/" + show.name + "/" + n);
            p.light = Kids("light", 3);
        });
        for (int i = 0; i < 9; i++)
        {
            // Piece i is selected and then placed into slot i+1, so piece 9 goes into slot 1 and
            // piece 16 into slot 9.
            Taps("sele", pieces[i]);
            Taps("shows", (i + 1) + "");
        }
        Assert.True(Opened);
        // After the puzzle is solved, a tap on slot 1 is expected to return piece 9 to the
        // selection and to switch light 1 off.
        Taps("shows", "1");
        Assert.True(On("sele/9") && !On("light/1"));
    }

    [Fact]
    public void g6_TheAvatarMovesWhileHeldAndItsTriggersOpenTheDoors()
    {
        g6_move p = Lay<g6_move>(12, g =>
        {
            Kids("btn", 4);
            Make(P + "/墙/item", typeof(CharacterController));
            // Each of the five doors, men1 to men5, starts with its open child inactive and its
            // close child active.
            for (int i = 1; i <= 5; i++) { At("墙/men" + i + "/open").gameObject.SetActive(false); At("墙/men" + i + "/close"); }
            // Trigger objects 1 to 8 get a g6_enterColider, and the test fires them by hand with
            // the avatar's collider.
            for (int i = 1; i <= 8; i++) Make(P + "/墙/" + i, typeof(g6_enterColider));
        });
        Transform avatar = p.transform.Find("墙/item");
        // Button 4 is held for half a second and then released, and after another half second the
        // avatar must stand at local x 1.
        Host.Press(GameObject.Find(P + "/btn/4"));
        Host.Run(0.5f);
        Host.Release(GameObject.Find(P + "/btn/4"));
        Host.Run(0.5f);
        Assert.Equal(1, avatar.localPosition.x, 1);
        Collider body = avatar.GetComponent<CharacterController>();
        Host.TriggerEnter(GameObject.Find(P + "/墙/1"), body);
        Assert.True(On("墙/men1/open") && !On("墙/men1/close"));
        // After triggers 6, 7 and 8, door men1 is expected to be closed again, and re-entering
        // trigger 1 must reopen it.
        foreach (string pickup in new[] { "6", "7", "8" }) Host.TriggerEnter(GameObject.Find(P + "/墙/" + pickup), body);
        Assert.True(!On("墙/men1/open") && On("墙/men1/close"));
        Host.TriggerEnter(GameObject.Find(P + "/墙/1"), body);
        Assert.True(On("墙/men1/open"));
        Host.TriggerEnter(GameObject.Find(P + "/墙/5"), body);
        Assert.True(Opened);
        // Solving through trigger 5 is expected to mark page 12, the level that Lay set.
        Assert.True(GameManager.GetInstance().hasOverPage[12]);
    }

    [Fact]
    public void g6_TheDialsNeverStartAlignedAndEachTapTurnsTheRest()
    {
        g6_zhuanpan p = Lay<g6_zhuanpan>(6, g => g.pan = Kids("pan", 3));
        // At least one dial must start more than a degree away from zero.
        Assert.Contains(p.pan, t => t.localEulerAngles.z > 1);
        for (int i = 0; i < 3; i++)
        {
            // The angle is rounded to quarter turns and then reduced modulo 4, for example 270
            // degrees gives 3 taps and 360 gives 0; it is read fresh on each pass, after the last
            // animation has settled.
            int turns = Mathf.RoundToInt(p.pan[i].localEulerAngles.z / 90) % 4;
            for (int t = 0; t < turns; t++) Taps("pan", (i + 1) + "");
            Host.Run(0.6f);
        }
        Assert.True(Opened);
    }

    [Fact]
    public void g7_TheArrowsCycleThePictures()
    {
        g7_qietu p = Lay<g7_qietu>(7, g =>
        {
            g.shows = Kids("shows", 3);
            g.left = At("left");
            g.right = At("right");
        });
        Tap(P + "/right");
        // Right moves from picture 1 to picture 2, and the two left taps that follow go through 1
        // to 3, so the cycle wraps around.
        Assert.True(On("shows/2") && !On("shows/1"));
        Tap(P + "/left");
        Tap(P + "/left");
        Assert.True(On("shows/3"));
        // The puzzle is expected to mark pages 4 and 5 once it is used.
        Assert.Equal(new[] { true, true }, new[] { GameManager.GetInstance().hasOverPage[4], GameManager.GetInstance().hasOverPage[5] });
    }

    [Fact]
    public void g13_TheValvesStopInTheAnswersOrderAndAMissRestartsThem()
    {
        g13_famen p = Lay<g13_famen>(13, g => { g.btns = Kids("btns", 4); g.answer = new[] { 2, 1 }; });
        Host.Run(0.2f);
        // Two tenths of a second after the start, the first valve must already have turned past 30
        // degrees.
        Assert.True(p.btns[0].eulerAngles.z > 30);
        Taps("btns", "2");
        Host.Run(1);
        // Both angles are sampled here and again 0.2 seconds later: valve 2, the first in the
        // answer, must stay at 0, while valve 1 must still be turning.
        float stopped = p.btns[1].eulerAngles.z, turning = p.btns[0].eulerAngles.z;
        Host.Run(0.2f);
        Assert.Equal(0, stopped, 1);
        Assert.Equal(0, p.btns[1].eulerAngles.z, 1);
        Assert.NotEqual(turning, p.btns[0].eulerAngles.z);
        // Valve 3 is not the next answer, so after this miss valve 2 must be turning again.
        Taps("btns", "3");
        Host.Run(0.2f);
        Assert.NotEqual(0, p.btns[1].eulerAngles.z, 1);
        Taps("btns", "2 1");
        Assert.True(Opened);
        Host.Run(1);
        // A second after solving, every valve must rest at 0.
        Assert.All(p.btns, b => Assert.Equal(0, b.eulerAngles.z, 1));
    }

    [Fact]
    public void g16_StoppingEveryWheelOnSevenOpens()
    {
        g16_pojieji p = Lay<g16_pojieji>(16, g =>
        {
            g.time = 0.1f;
            g.shows = new Transform[4];
            // Each wheel is the parent of five children named 0 to 4, and GetChild(2) is the
            // middle one.
            for (int i = 0; i < 4; i++) g.shows[i] = Kids("shows/" + i, 5, 0, 0)[0].parent;
            g.value = Kids("value", 4);
            g.btn = At("btn");
        });
        Tap(P + "/btn");
        // After the first tap, value 0 reads "0"; after three more taps it must read an empty
        // string.
        Assert.Equal("0", p.value[0].GetComponent<Text>().text);
        for (int i = 1; i < 4; i++) Tap(P + "/btn");
        Assert.Equal("", p.value[0].GetComponent<Text>().text);
        for (int i = 0; i < 4; i++)
        {
            Text middle = p.shows[i].GetChild(2).GetComponent<Text>();
            // Host.Until waits until the middle text reads "7", and the assertion fails if that
            // never happens.
            Assert.True(Host.Until(() => middle.text == "7"));
            Host.Frame();
            // One frame later the matched digit must be red, and only then is the wheel stopped.
            Assert.Equal(Color.red, middle.color);
            Tap(P + "/btn");
        }
        Assert.True(Opened);
    }

    [Fact]
    public void g17_MatchingPairsStayTurnedAndAMismatchTurnsAllBack()
    {
        g17_lianliankan p = Lay<g17_lianliankan>(17, g =>
        {
            // The buttons are named a, a, b, b under parents 0 to 3, so buttons 0 and 1 form one
            // pair and buttons 2 and 3 the other.
            g.btns = Array.ConvertAll(new[] { "0/a", "1/a", "2/b", "3/b" }, n => At(n));
            g.shows = Kids("shows", 4);
        });
        Host.Tap(p.btns[0].gameObject);
        Host.Tap(p.btns[2].gameObject);
        // Tapping 0 and then 2 is a mismatch, so nothing stays shown.
        Assert.False(On("shows/1"));
        // After the pair 0 and 1, button 2 alone must not open; its partner, button 3, must.
        foreach (int i in new[] { 0, 1, 2 }) Host.Tap(p.btns[i].gameObject);
        Assert.False(Opened);
        Host.Tap(p.btns[3].gameObject);
        Assert.True(Opened);
    }

    [Fact]
    public void g17_TheGlassesSelectedShowWhatTheyReveal()
    {
        g17_yanjing p = Lay<g17_yanjing>(17, g => { g.item = "g17_glass"; g.openControl = At("seen"); g.openControl.gameObject.SetActive(false); });
        // Both items are given to the bar, so the test can select the glass and then another item.
        gameSceneManager.instance.getItem(null, "g17_glass");
        gameSceneManager.instance.getItem(null, "g17_key");
        Tap("Canvas_ui/Root/itemBar/g17_glass");
        Host.Frame();
        Assert.True(On("seen"));
        Assert.True(GameManager.GetInstance().hasOverPage[4]);
        // Selecting any item other than the glass must hide what the glass revealed.
        Tap("Canvas_ui/Root/itemBar/g17_key");
        Host.Frame();
        Assert.False(On("seen"));
    }

    [Fact]
    public void g10_HandAndFootInTheAnswersOrderOpenAndAMissScrollsBack()
    {
        g10_patizi p = Lay<g10_patizi>(10, g => { g.answer = new[] { 1, 2 }; g.bg = At("bg"); g.hand = At("hand"); g.foot = At("foot"); });
        Tap(P + "/hand");
        Host.Run(0.6f);
        // One correct hand tap must lower the background by 234.5 from 847.
        Assert.Equal(847 - 234.5f, p.bg.localPosition.y, 1);
        // The second hand tap is a miss, because the answer wants 2 next, and after it the
        // background must be back at 847.
        Tap(P + "/hand");
        Host.Run(0.6f);
        Assert.Equal(847, p.bg.localPosition.y, 1);
        Tap(P + "/hand");
        Tap(P + "/foot");
        Assert.True(Opened);
        Assert.False(On("foot"));
        Host.Run(0.6f);
        // The two correct taps leave the background two steps of 234.5 below 847.
        Assert.Equal(847 - 2 * 234.5f, p.bg.localPosition.y, 1);
    }

    [Fact]
    public void g12_TheTelescopeTurnsToEachDirectionAndItsFirstTurnOpens()
    {
        // "../lens" resolves to Canvas_scene/PanelRoot/lens, outside P, and the object starts
        // inactive so the first turn can be seen switching it on.
        Transform clickOpen = At("../lens");
        clickOpen.gameObject.SetActive(false);
        Lay<g12_qianwangjing>(12, g =>
        {
            g.btns = Array.ConvertAll(new[] { "N", "E", "S" }, n => At("btns/" + n));
            g.shows = At("shows");
            At("shows/N");
            At("shows/E");
            g.clickOpen = clickOpen;
        });
        Assert.True(On("shows/N"));
        Tap(P + "/btns/E");
        Assert.True(On("shows/E") && !On("shows/N"));
        Assert.True(clickOpen.gameObject.activeSelf);
        // The chosen direction button is expected to turn white.
        Assert.Equal(Color.white, GameObject.Find(P + "/btns/E").GetComponent<Image>().color);
        Tap(P + "/btns/S");
        // There is no view for S, so turning to S only hides E.
        Assert.False(On("shows/E"));
        Assert.True(GameManager.GetInstance().hasOverPage[5] && GameManager.GetInstance().hasOverPage[7]);
    }

    [Fact]
    public void g13_DraggingTheDialEntersTheSectorsDigits()
    {
        // A scene camera is created before the puzzle, since the drag is performed in screen
        // points.
        Make("Main Camera", typeof(Camera));
        g13_zhuanpan p = Lay<g13_zhuanpan>(13, g => { g.answer = "27"; g.pan = At("pan"); g.shows = Kids("shows", 2); });
        GameObject pan = GameObject.Find(P + "/pan");
        // A two step drag from (200, -100) to (0, 100) must leave the dial at 90 degrees, and
        // after it settles the first digit must read "2" and the dial must be back at 0.
        Host.Drag(pan, new Vector2(200, -100), new Vector2(0, 100), 2);
        Assert.Equal(90, pan.transform.localEulerAngles.z, 1);
        Host.Run(0.6f);
        Assert.Equal("2", p.shows[0].GetComponent<Text>().text);
        Assert.Equal(0, pan.transform.localEulerAngles.z, 1);
        Host.Drag(pan, new Vector2(-70.7f, 129.3f), new Vector2(70.7f, 70.7f), 2);
        Host.Run(0.6f);
        Assert.True(Opened);
    }

    [Fact]
    public void g14_EveryTileTurnedToItsAnswerOpens()
    {
        g14_lianxian p = Lay<g14_lianxian>(14, g =>
        {
            g.btns = Kids("btns", 3);
            g.shows = Kids("shows", 3);
            // Tile 1 starts at value 1, which the assertion below expects to show as 270 degrees.
            g.defaultValue = new[] { 1, 0, 3 };
            g.answer = new[] { 0, -2, -3 };
        });
        Assert.Equal(270, p.shows[0].localEulerAngles.z, 1);
        // Two taps on tile 1 do not solve it; the third one does, and the door opens only after
        // the turn animation has run.
        Taps("btns", "1 1");
        Assert.False(Opened);
        Taps("btns", "1");
        Host.Run(0.6f);
        Assert.Equal(0, p.shows[0].localEulerAngles.z, 1);
        Assert.True(Opened);
    }

    [Fact]
    public void g14_SolvedCodesMoveTheMarkerDownAndStayInTheNextScene()
    {
        // Builds the same code puzzle again; it is called both before and after NewScene, so the
        // second build can show which progress was kept.
        g14_mima Code()
        {
            return Lay<g14_mima>(14, g =>
            {
                g.btns = Kids("btns", 3);
                g.shows = Kids("shows", 2);
                g.count = At("count");
                g.answer = new[] { "12", "3" };
            });
        }
        g14_mima p = Code();
        Taps("btns", "1 2");
        Host.Run(0.6f);
        // Switching the puzzle off and on twice must not undo the first solved code.
        for (int i = 0; i < 2; i++) { p.gameObject.SetActive(false); p.gameObject.SetActive(true); }
        Assert.Equal(-68, GameObject.Find(P + "/count").transform.localPosition.y, 1);
        Assert.Equal("", GameObject.Find(P + "/shows/1").GetComponent<Text>().text);
        NewScene();
        Code();
        // In the rebuilt scene the marker must still be at -68, so the first code's progress has
        // lasted through the rebuild.
        Assert.Equal(-68, GameObject.Find(P + "/count").transform.localPosition.y, 1);
        Taps("btns", "3");
        // The last digit does not open the door at once; it opens only after the run.
        Assert.False(Opened);
        Host.Run(0.6f);
        Assert.True(Opened);
    }

    [Fact]
    public void g18_GearsPlacedFromTheBarOpenAndStayInTheNextScene()
    {
        string[] gears = { "g18_da", "g18_zhong1", "g18_zhong2", "g18_xiao" };
        g18_chilun Gears()
        {
            return Lay<g18_chilun>(18, g =>
            {
                g.LevelInGame = 18;
                g.btns = Kids("btns", 8, 0, 0);
                // The same transforms are used as both buttons and shows, and each slot 0 to 7
                // holds one inactive child for every gear.
                g.shows = g.btns;
                foreach (Transform b in g.btns)
                    foreach (string gear in gears) Make(P + "/btns/" + b.name + "/" + gear).SetActive(false);
            });
        }
        Gears();
        foreach (string gear in gears) gameSceneManager.instance.getItem(null, gear);
        foreach (string move in new[] { "g18_xiao 1", "g18_da 7", "g18_zhong1 4", "g18_zhong2 0" })
        {
            // Each move selects a gear in the item bar and then taps a slot, for example g18_xiao
            // into slot 1.
            Tap("Canvas_ui/Root/itemBar/" + move.Split(' ')[0]);
            Taps("btns", move.Split(' ')[1]);
        }
        Assert.True(Opened);
        Host.Run(0.6f);
        Assert.True(On("btns/7/g18_da"));
        // Tapping slot 7 after solving takes g18_da back, so it is expected in the bar again.
        Taps("btns", "7");
        Assert.Equal(new[] { "g18_da" }, uiManager.instance.itemListName);
        NewScene();
        Gears();
        // After a rebuild, g18_zhong2 must still be placed while g18_da, which was taken back,
        // must not, and the bar must still hold it.
        Assert.True(On("btns/0/g18_zhong2") && !On("btns/7/g18_da"));
        Assert.Equal(new[] { "g18_da" }, uiManager.instance.itemListName);
        Tap("Canvas_ui/Root/itemBar/g18_da");
        Taps("btns", "7");
        NewScene();
        Gears();
        Assert.True(On("btns/7/g18_da"));
        // Once g18_da is placed again and the scene is rebuilt, it must stay in its slot and the
        // bar must be empty.
        Assert.Empty(uiManager.instance.itemListName);
    }

    [Fact]
    public void g20_TheLeftAndRightPumpsInOrderDrainTheTankAndAMissRefillsIt()
    {
        // The shows are the five children, 0 to 4, of one parent, and each child is one water
        // level whose Image alpha tells whether it is shown.
        g20_shuiwei p = Lay<g20_shuiwei>(20, g => { g.answer = new[] { 1, 2, 2, 1 }; g.left = At("left"); g.right = At("right"); g.shows = Kids("shows", 5, 0, 0)[0].parent; });
        Image level(int i) { return p.shows.GetChild(i).GetComponent<Image>(); }
        Tap(P + "/right");
        Host.Run(1.1f);
        Assert.Equal(0, level(1).color.a, 2);
        Assert.Equal(1, level(2).color.a, 2);
        // The closing right, left, left, right matches the answer 1, 2, 2, 1 only if right is 1
        // and left is 2, so this second right tap is the miss, and after it level 0 must be shown
        // again.
        Tap(P + "/right");
        Host.Run(1.1f);
        Assert.Equal(0, level(2).color.a, 2);
        Assert.Equal(1, level(0).color.a, 2);
        Tap(P + "/right");
        Tap(P + "/left");
        Tap(P + "/left");
        Tap(P + "/right");
        // The door must not be open straight after the last pump; it opens only after the run.
        Assert.False(Opened);
        Host.Run(0.6f);
        Assert.True(Opened);
    }

    [Fact]
    public void g21_CuttingTheWiresInOrderOpens()
    {
        Lay<g21_chaidan>(21, p =>
        {
            p.answer = new[] { 2, 1 };
            p.btns = Kids("btns", 3);
            p.shows = Kids("cut", 3);
            p.failedOpen = At("failed");
            p.failedOpen.gameObject.SetActive(false);
        });
        Taps("btns", "2 1 3");
        // Cutting wire 2 is expected to show cut 1, hide button 1 and leave the failure hidden.
        Assert.True(On("cut/1") && !On("btns/1") && !On("failed"));
        // Button 3, tapped after the answer was complete, must still be shown.
        Assert.True(Opened && On("btns/3"));
    }

    [Fact]
    public void g22_TheDiceArrowsStepThroughTheFaces()
    {
        g22_shaizi p = Lay<g22_shaizi>(22, g => { g.show = At("show"); Kids("show", 3); g.left = At("left"); g.right = At("right"); });
        // Every face is switched off first, so only the faces the arrows select can count as
        // shown.
        foreach (Transform face in p.show) face.gameObject.SetActive(false);
        Tap(P + "/right");
        Tap(P + "/right");
        Assert.True(On("show/2") && !On("show/1"));
        Tap(P + "/left");
        Tap(P + "/left");
        // Left from face 2 goes back past face 1, and one more left must wrap around to face 3.
        Assert.False(On("show/1"));
        Tap(P + "/left");
        Assert.True(On("show/3"));
        Assert.True(GameManager.GetInstance().hasOverPage[2] && GameManager.GetInstance().hasOverPage[4]);
    }

    [Fact]
    public void g23_SlidingTheBlocksByDragsFreesTheWayOut()
    {
        Make("Canvas_tx", typeof(Canvas));
        string[] shapes = { "1", "2", "2", "2", "2", "2", "2", "5", "5", "2", "1" };
        Lay<g23_huarongdao>(23, g =>
        {
            // A six by six grid with cells 100 wide.
            g.x = g.y = 6;
            g.width = 100;
            g.cubes = new Transform[11];
            // Each cube is made under a folder named by its shape string, for example cube 8 at
            // P/5/8.
            for (int i = 0; i < 11; i++) g.cubes[i] = At(shapes[i] + "/" + (i + 1));
        });
        void Slide(string cube, float dx, float dy)
        {
            Host.Drag(GameObject.Find(P + "/" + cube), Vector2.zero, new Vector2(dx, dy));
            Host.Run(0.6f);
        }
        // A drag of 1000 in one direction moves the block as far as it can go that way, and each
        // slide is given time to settle.
        Slide("5/9", -1000, 0);
        Slide("5/8", -1000, 0);
        Slide("2/6", 0, 1000);
        Slide("2/4", 0, -1000);
        Slide("2/10", 0, -1000);
        Assert.False(Opened);
        Slide("1/1", 1000, 0);
        // Block 1 must end at local x 450, and reaching it opens the door.
        Assert.Equal(450, GameObject.Find(P + "/1/1").transform.localPosition.x, 1);
        Assert.True(Opened);
    }

    [Fact]
    public void g6_FlashingInTheAnswersOrderOpensAndAWrongTapOpensTheFailure()
    {
        // The failure target is a baseGuizi with its own save key, and it starts inactive.
        Transform failed = Make("Canvas_scene/PanelRoot/failed", typeof(baseGuizi)).transform;
        failed.GetComponent<baseGuizi>().saveOpenInfoKey = "g6_failed";
        failed.gameObject.SetActive(false);
        // The puzzle has itself in closeOBJ, so solving it hides it; the test switches it back on
        // by hand before the wrong tap.
        g6_dianji p = Lay<g6_dianji>(6, g => { g.answer = new[] { 2, 1 }; g.shows = Kids("shows", 2, 2); g.错误时打开 = new[] { failed }; g.saveOpenInfoKey = "g6_lamps"; g.DefaultValue = true; g.closeOBJ = new[] { g.transform }; });
        // Lamps 2 and 1 match the answer; the extra tap on 1 comes after the answer is complete
        // and must not stop the door from opening.
        Taps("shows", "2 1 1");
        Host.Run(1.1f);
        Assert.True(Opened);
        p.gameObject.SetActive(true);
        Taps("shows", "1");
        Host.Run(1.1f);
        // The wrong tap must open the failure and hide the puzzle.
        Assert.True(failed.gameObject.activeSelf && !p.gameObject.activeSelf);
        // The stored states must show the failure as opened and the lamps as not solved.
        Assert.True(SQLManager.GetInstance().GetOPState("g6_failed", 0, 0, false));
        Assert.False(SQLManager.GetInstance().GetOPState("g6_lamps", 0, 0, true));
    }

    [Fact]
    public void g18_TappingLitLampsOpens()
    {
        g18_dianliang p = Lay<g18_dianliang>(18, g =>
        {
            g.showSpeed = 0.3f;
            g.showTime = 30;
            g.successNum = 2;
            g.failedNum = 2;
            // Twenty lamps, each with four children, any one of which being active counts as lit.
            g.btns = Kids("lamps", 20, 4);
        });
        for (int hit = 0; hit < 2; hit++)
        {
            Transform lit = null;
            // Waits until some lamp has one of its four children active and keeps that lamp in
            // lit; the assertion fails if none lights up within Host.Until.
            Assert.True(Host.Until(() => (lit = Array.Find(p.btns, b => b.GetChild(0).gameObject.activeSelf || b.GetChild(1).gameObject.activeSelf
                || b.GetChild(2).gameObject.activeSelf || b.GetChild(3).gameObject.activeSelf)) != null));
            // The door must still be closed before each hit, so it opens only after the second of
            // the two successes.
            Assert.False(Opened);
            Host.Tap(lit.gameObject);
        }
        Assert.True(Opened);
    }

    [Fact]
    public void g24_TheMeterShowsLowHighAndOpensAtTheNumber()
    {
        g24_dianbiao p = Lay<g24_dianbiao>(24, g => { g.answer = new[] { 4, 0, 7, 2 }; g.btns = Kids("btns", 4); g.shows = Kids("shows", 3); });
        // Five taps on digit 1 give 5, one above the answer's 4, and that must show shows/3 and
        // not shows/1.
        Taps("btns", "1 1 1 1 1");
        Assert.True(On("shows/3") && !On("shows/1"));
        Taps("btns", "1 1 1 1 1 1 1 1 1");
        // Fourteen taps in all must leave the digit at 4, as a digit counting up from 0 and
        // wrapping after 9 would.
        Assert.Equal("4", p.btns[0].GetComponent<Text>().text);
        Assert.True(On("shows/1"));
        // Seven taps set digit 3 to 7 and two set digit 4 to 2; digit 2 is never tapped and stays
        // at the 0 the answer wants.
        Taps("btns", "3 3 3 3 3 3 3 4 4");
        Assert.True(On("shows/2") && Opened);
    }

    [Fact]
    public void g25_TheLampsLitAsTheAnswerSaysOpen()
    {
        Lay<g25_dianliang>(25, g => { g.answer = new[] { true, false, true }; g.btns = Kids("btns", 3); });
        // After lamps 1, 2 and 3, tapping lamp 2 again gives lit, unlit, lit, which is the answer.
        Taps("btns", "1 2 3");
        Assert.False(Opened);
        Taps("btns", "2");
        Assert.True(Opened);
    }

    [Fact]
    public void g25_TheBlocksPushedAndTurnedToTheirPlacesOpen()
    {
        g25_fangkuai p = Lay<g25_fangkuai>(25, g =>
        {
            g.moveNum = 100;
            g.items = Kids("items", 2);
            // Each block has its own left and right button, found as P/1 and P/2.
            g.btns = new[] { At("1/left"), At("1/right"), At("2/left"), At("2/right") };
        });
        foreach (string move in new[] { "1/right", "1/right", "1/left", "2/right", "1/right" })
        {
            Tap(P + "/" + move);
            Host.Run(0.6f);
        }
        // After the five moves, block 1 must sit 400 to the right of -225.5 and be turned to 270
        // degrees.
        Assert.Equal(-225.5f + 400, p.items[0].localPosition.x, 1);
        Assert.Equal(270, p.items[0].localEulerAngles.z, 1);
        Assert.True(Opened);
    }

    [Fact]
    public void g25_ALineDrawnFromItsColourFillsTheCellsAndOpens()
    {
        Lay<g25_lianxian>(25, g =>
        {
            g.answer = new[] { 0, 1 };
            g.choose = new[] { At("choose/1/1/1") };
            g.btns = Array.ConvertAll(new[] { "up", "down", "left", "right" }, n => At("btns/" + n));
            g.shows = At("shows");
            At("shows/1/1/1");
            At("shows/1/2/1");
        });
        // The second cell must start hidden.
        Assert.False(On("shows/1/2/1"));
        // This first up tap comes before any colour is chosen, and the test still expects the line
        // drawn after the choice to open the door.
        Taps("btns", "up");
        Tap(P + "/choose/1/1/1");
        Taps("btns", "up right");
        Assert.True(On("shows/1/2/1"));
        Assert.True(Opened);
    }

    [Fact]
    public void g26_TheBombSetRightOpensAndSetWrongFailsAndCloses()
    {
        // The panel that a failure closes is made before the puzzle, outside P.
        guiziContl panel = Make<guiziContl>("Canvas_scene/PanelRoot/close");
        g26_boom p = Lay<g26_boom>(26, g =>
        {
            g.startValue = new[] { "1", "1" };
            g.answer = new[] { "2", "3" };
            g.btns = new[] { Kids("btns/1", 3)[0].parent, Kids("btns/2", 3)[0].parent };
            g.start = At("start");
            g.failedOpen = Make(P + "/failed", typeof(baseGuizi)).transform;
            g.failedOpen.gameObject.SetActive(false);
            g.failedClosePanal = panel.transform;
        });
        // Starting with the start values 1 and 1, which differ from the answer, must show the
        // failure at once.
        Tap(P + "/start");
        Assert.True(On("failed"));
        Host.Run(3.5f);
        // After 3.5 seconds the puzzle and the panel must both be hidden; the test switches them
        // back on to retry.
        Assert.False(p.gameObject.activeSelf || panel.gameObject.activeSelf);
        panel.gameObject.SetActive(true);
        p.gameObject.SetActive(true);
        // The taps hit the group objects P/btns/1 and P/btns/2, moving group 1 once and group 2
        // twice, from the start values to 2 and 3.
        Taps("btns", "1 2 2");
        Assert.True(On("btns/2/3"));
        Tap(P + "/start");
        Assert.True(Opened);
    }

    [Fact]
    public void g26_TheViewerOpensAtOnceAndEachDialTurnsAndShowsItsView()
    {
        g26_shows p = Lay<g26_shows>(26, g => { g.btns = Kids("btns", 3); g.shows = Kids("shows", 3); });
        // This puzzle opens the door as soon as it starts, before any tap.
        Assert.True(Opened);
        Taps("btns", "2");
        Host.Run(0.6f);
        // Dial 2 must turn a quarter turn and show view 2 in place of view 1.
        Assert.Equal(90, p.btns[1].localEulerAngles.z, 1);
        Assert.True(On("shows/2") && !On("shows/1"));
    }

    [Fact]
    public void g27_TheGloveFromTheBarOpensAndIsKeptUsed()
    {
        GameManager.cur_level = 27;
        // The glove is marked as got for level 27 before the scene is built, so it is in the item
        // bar.
        SQLManager.GetInstance().ChangeGetItemState("g27_shoutao", 27, true);
        Lay<g27_dianxian>(27, g => { g.LevelInGame = 27; g.click = At("click"); g.dian = At("dian"); });
        Tap(P + "/click");
        Host.Run(0.2f);
        // Touching without the glove must make dian mostly visible.
        Assert.True(GameObject.Find(P + "/dian").GetComponent<Image>().color.a > 0.5f);
        Tap("Canvas_ui/Root/itemBar/g27_shoutao");
        Tap(P + "/click");
        // Using the glove must take it out of the bar, and the door opens only after the run.
        Assert.Empty(uiManager.instance.itemListName);
        Assert.False(Opened);
        Host.Run(0.6f);
        Assert.True(Opened);
        NewScene();
        Host.Frame();
        // After a rebuild the glove must not come back to the bar.
        Assert.Empty(uiManager.instance.itemListName);
    }

    [Fact]
    public void g27_TheLockPinsPushedInOrderOpenAndAWrongOneResets()
    {
        g27_suoxin p = Lay<g27_suoxin>(27, g =>
        {
            g.answer = new[] { 2, 3 };
            g.btns = Kids("btns", 3, 1);
            g.tiesi = At("tiesi");
            g.y = new[] { 10f, 20f, 30f };
            g.tiesi.localPosition = new Vector3(40, 0, 0);
            // The puzzle is moved to x 100 before it starts, and the wire must still sit at local
            // x 40.
            g.transform.localPosition = new Vector3(100, 0, 0);
        });
        Assert.Equal(40, p.tiesi.localPosition.x, 1);
        void Push(string pin) { Taps("btns", pin); Host.Run(0.6f); }
        Push("2");
        // Pin 2 lifts the wire to y[1], which is 20, and shows the pin's child 0.
        Assert.Equal(20, p.tiesi.localPosition.y, 1);
        Assert.True(On("btns/2/0"));
        Push("1");
        // Pin 1 is not the next answer, so pin 2's child must be hidden again.
        Assert.False(On("btns/2/0"));
        Push("2");
        Push("3");
        Assert.True(Opened);
    }

    [Fact]
    public void g28_TilesSlidIntoTheGapInOrderOpen()
    {
        Lay<g28_huakuai>(28, g =>
        {
            g.btns = Kids("slots", 6);
            // Slot 2 holds tile 3, slot 3 holds tile 2, slots 4 to 6 hold their own tiles, and
            // slot 1 is empty.
            foreach (string tile in new[] { "2/3", "3/2", "4/4", "5/5", "6/6" }) At("slots/" + tile);
        });
        foreach (string slot in new[] { "6", "2", "3", "1" })
        {
            Taps("slots", slot);
            Host.Run(0.6f);
        }
        // After the four moves tiles 2 and 3 must sit in their own slots.
        Assert.True(On("slots/2/2") && On("slots/3/3"));
        Assert.True(Opened);
    }

    [Fact]
    public void g29_AllLampsLitOpen()
    {
        Lay<g29_dianliang>(29, g => { g.shows = Kids("shows", 5); g.btns = Kids("btns", 5); });
        // At the start lamp 5 must be lit and lamp 1 unlit.
        Assert.True(On("shows/5") && !On("shows/1"));
        Taps("btns", "1");
        // Button 1 must light lamps 1 and 3 together, and button 2 must complete the lamps.
        Assert.True(On("shows/1") && On("shows/3"));
        Taps("btns", "2");
        Assert.True(Opened);
    }

    [Fact]
    public void g29_TheRadarShipReachesEachPointAndOpens()
    {
        g29_leida p = Lay<g29_leida>(29, g =>
        {
            g.x = g.y = 10;
            g.answer = new[] { "4,0", "4,1" };
            g.btns = Array.ConvertAll(new[] { "w", "e", "n", "s" }, n => At("btns/" + n));
            g.item = At("item");
            g.destination = At("dest");
        });
        // The destination starts at local x -211 + 40.
        Assert.Equal(-211 + 40, p.destination.localPosition.x, 1);
        Taps("btns", "s w");
        Host.Run(0.6f);
        Assert.Equal(-211 + 40, p.item.localPosition.x, 1);
        // After the ship reaches the first point, the destination must move on to local y 98.
        Assert.Equal(98, p.destination.localPosition.y, 1);
        Taps("btns", "n s");
        Assert.True(Opened);
        p.gameObject.SetActive(false);
        p.gameObject.SetActive(true);
        Taps("btns", "w");
        // After the puzzle is restarted, a move must leave the destination where it is.
        Assert.Equal(98, p.destination.localPosition.y, 1);
    }

    [Fact]
    public void g29_DodgingTheStonesUntilTheEndOpensAndThreeHitsFail()
    {
        // Builds a stone, a close panel and the dodge puzzle with three lanes; endTime sets how
        // long the run lasts.
        g29_duobi Dodge(int endTime)
        {
            Transform stone = Make("Canvas_scene/stones/stone", typeof(Image), typeof(g29_trigger)).transform;
            guiziContl panel = Make<guiziContl>("Canvas_scene/PanelRoot/close");
            return Lay<g29_duobi>(29, g =>
            {
                g.endTime = endTime;
                g.item = Make(P + "/item", typeof(Image), typeof(CharacterController)).transform;
                g.left = At("left");
                g.right = At("right");
                g.stoneList = new[] { stone };
                g.stoneRoot = new[] { At("lane1"), At("lane2"), At("lane3") };
                g.failedOpen = Make(P + "/failed", typeof(baseGuizi)).transform;
                g.failedOpen.gameObject.SetActive(false);
                g.failedClosePanal = panel.transform;
            });
        }
        g29_duobi p = Dodge(1);
        Tap(P + "/left");
        // One tap on left must move the item to local x 7.
        Assert.Equal(7, p.item.localPosition.x, 1);
        Host.Run(2.1f);
        // After 2.1 seconds a stone must have been placed in one of the lanes, and that stone hits
        // the item once.
        Transform hit = Array.Find(p.stoneRoot, lane => lane.childCount > 0).GetChild(0);
        Host.TriggerEnter(hit.gameObject, p.item.GetComponent<CharacterController>());
        Host.Run(6);
        // With endTime 1 a single hit does not fail; after six seconds the item must be at y 660
        // and the door open.
        Assert.Equal(660, p.item.localPosition.y, 1);
        Assert.True(Opened);

        NewScene();
        p = Dodge(20);
        Host.Run(2.1f);
        hit = Array.Find(p.stoneRoot, lane => lane.childCount > 0).GetChild(0);
        // With endTime 20 three hits are fired on the same stone, and they must show the failure
        // and then hide the panel.
        for (int i = 0; i < 3; i++) Host.TriggerEnter(hit.gameObject, p.item.GetComponent<CharacterController>());
        Assert.True(On("failed"));
        Host.Run(2);
        Assert.False(Shown("Canvas_scene/PanelRoot/close"));
    }

    [Fact]
    public void g29_TheEndingFadesInAndPassesTheLevel()
    {
        GameManager.cur_level = 29;
        Make(P + "/end", typeof(Image), typeof(g29_end));
        // Nothing may load before 4.9 seconds; by 5.1 seconds the "loading" scene must be loaded
        // and the level marked as passed.
        Host.Run(4.9f);
        Assert.Null(Host.LoadedScene);
        Host.Run(0.2f);
        Assert.Equal("loading", Host.LoadedScene);
        Assert.Equal(1, GameManager.GetInstance().GetIsPassOver());
    }

    [Fact]
    public void bookPT_PiecesDroppedOnTheirTargetsOpenAndOthersGoBack()
    {
        Make("Canvas_ui", typeof(Canvas));
        bookPT p = Lay<bookPT>(9, g =>
        {
            // The target parent starts inactive while its children are set up.
            At("colider").gameObject.SetActive(false);
            g.items = Kids("items", 2);
            g.colliders = Kids("colider", 2);
            g.ans = Kids("ans", 2);
            foreach (Transform t in g.colliders) t.gameObject.AddComponent<bookPT_colider>();
            foreach (Transform t in g.items) t.gameObject.AddComponent<Collider>();
        });
        foreach (Transform a in p.ans) a.gameObject.SetActive(false);
        // The run lets the puzzle finish its start before any piece is dragged.
        Host.Run(1.1f);
        // Enters the target's trigger with the piece's collider, leaves it again if asked, and
        // then drags the piece.
        void DropOn(int item, int target, bool left = false)
        {
            Collider body = p.items[item].GetComponent<Collider>();
            Host.TriggerEnter(p.colliders[target].gameObject, body);
            if (left) Host.TriggerExit(p.colliders[target].gameObject, body);
            Host.Drag(p.items[item].gameObject, Vector2.zero, new Vector2(300, 200));
        }
        DropOn(0, 1);
        // Piece 0 dropped on the wrong target, and then on its own target after leaving it, must
        // go back to x 0.
        DropOn(0, 0, true);
        Assert.Equal(0, p.items[0].localPosition.x, 1);
        Host.Drag(p.items[1].gameObject, Vector2.zero, new Vector2(300, 200));
        Assert.Equal(0, p.items[1].localPosition.x, 1);
        DropOn(0, 0);
        // A correct drop must show answer 1 and hide the piece.
        Assert.True(On("ans/1") && !On("items/1"));
        DropOn(1, 1);
        Assert.True(Opened);
    }

    [Fact]
    public void Chess_PiecesOnTheirSquaresTapTheNextButton()
    {
        GameObject next = Make(P + "/next");
        // The next button starts inactive, and taps counts each time its event is raised.
        next.SetActive(false);
        int taps = 0;
        NewEventInterface.AddOnEvent(next.transform, tr => taps++);
        GameObject board = Make(P + "/chess");
        // The board stays inactive until the private fields are set, so its start already sees
        // them.
        board.SetActive(false);
        ChessGameController chess = board.AddComponent<ChessGameController>();
        Transform grids = Kids("grids", 6)[0].parent, pieces = Kids("pieces", 5, 1)[0].parent;
        // The cast in the first tuple makes the array element type (string, object), so the grids,
        // arrays and GameObject can all be stored in one list.
        foreach (var field in new[] { ("grids", (object)grids), ("pieces", pieces), ("click", next), ("piecesOnBoardAnswer", new[] { 0, 1, 2, 3, 4 }), ("piecesOnBoardAnswer1", new[] { 5, 4, 3, 2, 1 }) })
            typeof(ChessGameController).GetField(field.Item1, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(chess, field.Item2);
        board.SetActive(true);
        Host.Frame();
        foreach (int[] move in new[] { new[] { 0, 5 }, new[] { 1, 1 }, new[] { 2, 2 }, new[] { 3, 4 } })
        {
            chess.PieceClick(pieces.GetChild(move[0]));
            chess.BoardClick(grids.GetChild(move[1]));
        }
        // A board click with no piece selected must leave piece 0 where it was.
        chess.BoardClick(grids.GetChild(5));
        Assert.True(pieces.GetChild(0).gameObject.activeSelf);
        chess.PieceClick(pieces.GetChild(0));
        chess.BoardClick(grids.GetChild(0));
        // With piece 0 moved to grid 0 the pieces do not yet match an answer, so no tap has been
        // raised.
        Assert.Equal(0, taps);
        chess.PieceClick(pieces.GetChild(4));
        chess.BoardClick(grids.GetChild(3));
        Assert.Equal(1, taps);
    }
}
