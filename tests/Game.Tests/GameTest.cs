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

    static GameTest()
    {
        // TTAD_Android binds its Java class once, when first used on an Android player. The test
        // process stands for one device, so it is bound here and tests may then be on Android.
        Application.platform = RuntimePlatform.Android;
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTAD_Android).TypeHandle);
    }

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
        GameManager.updata_apkURL = "";
        GameManager.showADTimes = 240;
    }

    public void Dispose()
    {
        Host.Reset();
        server?.Stop();
    }

    System.Net.HttpListener server;

    /// <summary>
    /// A web server on this machine that answers every request with the body; returns its URL.
    /// </summary>
    protected string LocalServer(string body)
    {
        int port = new System.Random().Next(20000, 60000);
        server = new System.Net.HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        System.Net.HttpListener listener = server;
        System.Threading.Tasks.Task.Run(() =>
        {
            while (listener.IsListening)
            {
                System.Net.HttpListenerContext context;
                try { context = listener.GetContext(); } catch (System.Exception) { return; }
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        });
        return "http://127.0.0.1:" + port + "/";
    }

    /// <summary>
    /// GameManager started as the game starts it, with its managers' first frames run.
    /// </summary>
    protected static GameManager StartGame()
    {
        GameManager gm = GameManager.GetInstance();
        Host.Frame();
        Host.Frame();
        return gm;
    }

    protected static string TextAt(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// The object at the path, made with any missing parents; the components are added to it.
    /// </summary>
    protected static GameObject Make(string path, params Type[] components)
    {
        return Host.Make(path, components);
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
        Make("Canvas_ui/ADBG");
        Make("Canvas_talk/Root");
        Make("Canvas_scene/PanelRoot");
        Make("Canvas_ui", typeof(uiManager), typeof(addMusicManager));
        gameSceneManager scene = Make<gameSceneManager>("Canvas_scene");
        scene.itemBar = Make("Canvas_ui/Root/itemBar").transform;
        return scene;
    }
}
