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
    const string P = "Canvas_scene/PanelRoot/p";
    readonly Transform door;

    public PuzzleTests()
    {
        LevelScene();
        door = Make("Canvas_scene/PanelRoot/door").transform;
        door.gameObject.SetActive(false);
    }

    bool Opened { get { return door.gameObject.activeSelf; } }

    T Lay<T>(int level, Action<T> setup) where T : baseGuizi
    {
        GameManager.cur_level = level;
        T puzzle = Puzzle<T>(P, p => { p.openOBJ = new[] { door }; setup(p); });
        Host.Frame();
        return puzzle;
    }

    /// <summary>
    /// Children of the object at P/path named first, first+1 and so on, each with an Image and a
    /// Text and with sub children named 0, 1 and so on.
    /// </summary>
    static Transform[] Kids(string path, int count, int sub = 0, int first = 1)
    {
        Transform[] kids = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            string kid = P + "/" + path + "/" + (first + i);
            kids[i] = Make(kid, typeof(Image), typeof(Text)).transform;
            for (int j = 0; j < sub; j++) Make(kid + "/" + j, typeof(Image), typeof(Text));
        }
        return kids;
    }

    static Transform At(string path) { return Make(P + "/" + path, typeof(Image), typeof(Text)).transform; }

    static void Taps(string parent, string names)
    {
        foreach (string name in names.Split(' ')) Tap(P + "/" + parent + "/" + name);
    }

    static bool On(string path) { return GameObject.Find(P + "/" + path) != null; }

    [Fact]
    public void g2_TheRightClothesOpen()
    {
        Lay<g2_wearCloth>(2, p =>
        {
            p.answer = new[] { 2, 1, 2 };
            p.cloth = Kids("cloth", 2, 1);
            p.pants = Kids("pants", 2, 1);
            p.shoes = Kids("shoes", 2, 1);
            p.clothShow = Kids("show/c", 2);
            p.pantsShow = Kids("show/p", 2);
            p.shoesShow = Kids("show/s", 2);
        });
        Taps("cloth", "2");
        Taps("pants", "2 1");
        Assert.False(On("show/p/2"));
        Taps("shoes", "2");
        Assert.True(On("show/c/2") && On("cloth/2/0"));
        Assert.True(Opened);
    }

    [Fact]
    public void g3_EachDialSetByThePointerOpensAtTheCode()
    {
        g3_mimaxiang p = Lay<g3_mimaxiang>(3, g =>
        {
            g.answer = new[] { 1, 2, 0, 0 };
            g.sele = Kids("sele", 4, 2);
            g.zhizhen = At("zz");
        });
        Taps("sele", "1");
        Tap(P + "/zz");
        Taps("sele", "2");
        Tap(P + "/zz");
        Assert.False(Opened);
        Tap(P + "/zz");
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
        for (int i = 0; i < 20; i++)
        {
            Assert.Contains(p.shows, s => s.GetChild(1).gameObject.activeSelf);
            p.gameObject.SetActive(false);
            p.gameObject.SetActive(true);
        }
        bool third = p.shows[2].GetChild(0).gameObject.activeSelf;
        Taps("btns", "2");
        Assert.Equal(!third, p.shows[2].GetChild(0).gameObject.activeSelf);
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
                Kids("btn", 4, 0, int.Parse(row) * 10 + 1);
                Kids("show", 4, 0, int.Parse(row) * 10 + 1);
            }
        });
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
            p.sele = Array.ConvertAll(pieces, n => Make(P + "/sele/" + n + "/on").transform.parent);
            p.shows = Kids("shows", 9);
            foreach (Transform show in p.shows)
                foreach (string n in pieces) Make(P + "/shows/" + show.name + "/" + n);
            p.light = Kids("light", 3);
        });
        for (int i = 0; i < 9; i++)
        {
            Taps("sele", pieces[i]);
            Taps("shows", (i + 1) + "");
        }
        Assert.True(Opened);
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
            for (int i = 1; i <= 5; i++) { At("墙/men" + i + "/open").gameObject.SetActive(false); At("墙/men" + i + "/close"); }
            for (int i = 1; i <= 8; i++) Make(P + "/墙/" + i, typeof(g6_enterColider));
        });
        Transform avatar = p.transform.Find("墙/item");
        Host.Press(GameObject.Find(P + "/btn/4"));
        Host.Run(0.5f);
        Host.Release(GameObject.Find(P + "/btn/4"));
        Host.Run(0.5f);
        Assert.Equal(1, avatar.localPosition.x, 1);
        Collider body = avatar.GetComponent<CharacterController>();
        Host.TriggerEnter(GameObject.Find(P + "/墙/1"), body);
        Assert.True(On("墙/men1/open") && !On("墙/men1/close"));
        Host.TriggerEnter(GameObject.Find(P + "/墙/5"), body);
        Assert.True(Opened);
        Assert.True(GameManager.GetInstance().hasOverPage[12]);
    }

    [Fact]
    public void g6_TheDialsNeverStartAlignedAndEachTapTurnsTheRest()
    {
        g6_zhuanpan p = Lay<g6_zhuanpan>(6, g => g.pan = Kids("pan", 3));
        Assert.Contains(p.pan, t => t.localEulerAngles.z > 1);
        for (int i = 0; i < 3; i++)
        {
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
        Assert.True(On("shows/2") && !On("shows/1"));
        Tap(P + "/left");
        Tap(P + "/left");
        Assert.True(On("shows/3"));
        Assert.Equal(new[] { true, true }, new[] { GameManager.GetInstance().hasOverPage[4], GameManager.GetInstance().hasOverPage[5] });
    }
}
