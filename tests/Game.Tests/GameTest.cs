using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and its own save folder, with every server URL the game
/// names pointed at this machine.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const string NoServer = "http://127.0.0.1:9/";

    protected GameTest()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable(Application.DataPathVariable, dir);
        Host.Reset();
        AdService.UnityAdsSdk.Clear();
        BillingService.AppStore.Clear();
        AnalyticsService.MissionAnalytics.Reports.Clear();
        GameManager.updataURL = GameManager.ADConfigURL = GameManager.MoreGameURL = NoServer;
        GameManager.cur_level = 1;
        GameManager.showADTimes = 240;
    }

    public void Dispose()
    {
        Host.Reset();
    }

    /// <summary>
    /// The object at the path, made with any missing parents; the components are added to it.
    /// </summary>
    protected static GameObject Make(string path, params Type[] components)
    {
        string[] parts = path.Split('/');
        Transform parent = null;
        foreach (string part in parts)
        {
            Transform next = parent == null ? GameObject.Find(part)?.transform : parent.Find(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.SetParent(parent, false);
            }
            parent = next;
        }
        foreach (Type t in components) parent.gameObject.AddComponent(t);
        return parent.gameObject;
    }

    protected static T Make<T>(string path) where T : Component
    {
        return Make(path, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// A puzzle on a new object at the path, set up while the object is inactive, as a scene holds
    /// it before it starts.
    /// </summary>
    protected static T Puzzle<T>(string path, Action<T> setup) where T : Component
    {
        GameObject go = Make(path);
        go.SetActive(false);
        T puzzle = go.AddComponent<T>();
        setup(puzzle);
        go.SetActive(true);
        return puzzle;
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    protected static void Tap(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, path + " is not active");
        Host.Tap(go);
    }

    /// <summary>
    /// The roots and managers a level scene holds: the UI canvases, the item bar, the gold label and
    /// the sound.
    /// </summary>
    protected static gameSceneManager LevelScene()
    {
        Make("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text", typeof(Text));
        Make("Canvas_ui/Root/ADBG");
        Make("Canvas_talk/Root");
        Make("Canvas_scene/PanelRoot");
        Make("Canvas_ui", typeof(uiManager), typeof(addMusicManager));
        gameSceneManager scene = Make<gameSceneManager>("Canvas_scene");
        scene.itemBar = Make("Canvas_ui/Root/itemBar").transform;
        return scene;
    }
}
