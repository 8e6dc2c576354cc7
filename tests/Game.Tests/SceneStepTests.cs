/*
 * Tests the steps a level scene runs. Each test builds objects under a fixed panel root and places
 * a puzzle component there, with a hidden door as the object it opens. It then advances the host
 * by frames or seconds and checks the door, transforms, saved prefs, sounds or text colours. The
 * constructor rebuilds the level scene and door before every test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scene steps a level scene starts: each opens, moves or records what it says.
/// </summary>
public class SceneStepTests : GameTest
{
    /// <summary>
    /// Path prefix for the objects the tests build under the panel root.
    /// </summary>
    const string R = "Canvas_scene/PanelRoot/";
    readonly Transform door;

    public SceneStepTests()
    {
        LevelScene();
        door = Make(R + "door").transform;
        // The door starts hidden, so an active door shows that the step opened it.
        door.gameObject.SetActive(false);
    }

    T Step<T>(string name, System.Action<T> setup = null) where T : baseGuizi
    {
        // The door is assigned before the caller's setup runs, so setup may override openOBJ; a
        // null setup is skipped.
        return Puzzle<T>(R + name, p => { p.openOBJ = new[] { door }; setup?.Invoke(p); });
    }

    [Fact]
    public void MoveCSlidesTheNamedSceneAndOpens()
    {
        // The scene2 hierarchy and its Content child are built, and a frame is run, before the
        // step that names scene2 is created.
        Make("Canvas_scene/scene2/View/Content");
        Make("Canvas_scene/scene2", typeof(MoveSceneC));
        Host.Frame();
        Step<MoveC>("move", p => { p.sceneName = "scene2"; p.xPos = -500; });
        // The door opens right away, while the slide continues; after 1.1 s the content sits at x
        // = -500 to one decimal place.
        Assert.True(door.gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.Equal(-500, GameObject.Find("Canvas_scene/scene2/View/Content").transform.localPosition.x, 1);
    }

    [Fact]
    public void MoveSceneCameraMovesToItsEndAndThenOpens()
    {
        Transform cam = Make(R + "camera").transform;
        Transform end = Make(R + "end").transform;
        end.localPosition = new Vector3(300, 0);
        Step<MoveSceneCamera>("cut", p => { p.startGo = cam; p.endGo = end; p.time = 1; });
        // With time = 1, the door is still closed at 0.5 s; by 1.1 s the camera has reached the
        // end's x of 300 and the door is open.
        Host.Run(0.5f);
        Assert.False(door.gameObject.activeSelf);
        Host.Run(0.6f);
        Assert.Equal(300, cam.position.x, 1);
        Assert.True(door.gameObject.activeSelf);
    }

    [Fact]
    public void AddEndEventImageRecordsItsEventAndOpens()
    {
        Step<AddEndEventImage>("end", p => p.eventName = "g9_end");
        // One frame is enough for the event name to be stored under EndEventKey.
        Host.Frame();
        Assert.Equal("g9_end", PlayerPrefs.GetString("EndEventKey"));
        Assert.True(door.gameObject.activeSelf);
    }

    [Fact]
    public void Qgxq1MarksTheFirstTalkWhenShown()
    {
        // No frame is run, so the flag is set as soon as the step is created.
        Step<Qgxq1>("talk");
        Assert.Equal(1, PlayerPrefs.GetInt("startTalkOne"));
    }

    [Fact]
    public void CallCliclOpOpensTheCloseUpAtStart()
    {
        GameObject closeUp = Make(R + "closeUp");
        closeUp.SetActive(false);
        GameObject cabinet = Make(R + "cabinet", typeof(open_guizi));
        Make(R + "cabinet/click");
        cabinet.GetComponent<open_guizi>().guizi = closeUp;
        // The cabinet has a click child; one frame later the close-up it holds is active.
        Make(R + "auto", typeof(callCliclOp)).GetComponent<callCliclOp>().go = cabinet;
        Host.Frame();
        Assert.True(closeUp.activeSelf);
    }

    [Fact]
    public void AutoSetKeysNumbersThePuzzlesBelowIt()
    {
        AutoSetKeys keys = Make<AutoSetKeys>(R + "room");
        keys.LevelInGame = 4;
        baseGuizi first = Make<baseGuizi>(R + "room/a");
        baseGuizi second = Make<baseGuizi>(R + "room/b/c");
        // The inactive puzzle is numbered too, in hierarchy order, giving level 4, parent name
        // room and indices 1 and 2; only the active one gets DefaultValue true.
        second.gameObject.SetActive(false);
        Host.Frame();
        Assert.Equal("g4_room_1", first.saveOpenInfoKey);
        Assert.Equal("g4_room_2", second.saveOpenInfoKey);
        Assert.True(first.DefaultValue);
        Assert.False(second.DefaultValue);
    }

    [Fact]
    public void AddMusicManagerAddsOneSoundPlayer()
    {
        Make("Canvas_talk", typeof(addMusicManager));
        // Exactly one audioManager exists, and the sound plays on the Canvas_ui AudioSource under
        // the last part of its path.
        Assert.Single(Object.FindObjectsOfType<audioManager>());
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Assert.Equal("btnCommon", GameObject.Find("Canvas_ui").GetComponent<AudioSource>().played[0].name);
    }

    [Fact]
    public void TheGradientColoursTheTopAndBottomOfEachLetter()
    {
        Text text = Make<Text>(R + "title");
        TextVerticalGradientTwoColor gradient = text.gameObject.AddComponent<TextVerticalGradientTwoColor>();
        text.text = "AB";
        // Two letters give 12 vertices: those above y = 0 are red, the rest green.
        Assert.Equal(12, text.mesh.Count);
        foreach (UIVertex v in text.mesh)
            Assert.Equal(v.position.y > 0 ? Color.red : Color.green, (Color)v.color);
        // Once the gradient is disabled, new text keeps the default white.
        gradient.enabled = false;
        text.text = "C";
        Assert.Equal(Color.white, (Color)text.mesh[0].color);
    }

    [Fact]
    public void UtilSetsActiveOnlyWhenItChangesAndAnimationEndsRunTheirCallback()
    {
        GameObject go = Make(R + "thing");
        Util.SetActive(go.transform, false);
        Assert.False(go.activeSelf);
        // A null target is passed without throwing.
        Util.SetActive((GameObject)null, true);
        animCB anim = Make<animCB>(R + "anim");
        int over = 0;
        // With no callback set this call does nothing, so over counts only the second call.
        anim.OverCB();
        anim.cb = () => over++;
        anim.OverCB();
        Assert.Equal(1, over);
    }
}
