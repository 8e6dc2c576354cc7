// The start: does Unity's part for one level scene, the code lock of level 22. It makes the UI
// roots and the scene's managers, starts GameManager, lays out the lock and what it opens, then
// reads typed lines: tap PATH, wait SECONDS, show, quit.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>The environment variable naming the host of the game's servers.</summary>
    const string ServerHostVariable = "GAME_SERVER_HOST";

    static void Main()
    {
        // A missing or empty variable falls back to the loopback address, so the servers are
        // looked for on this machine.
        string host = Environment.GetEnvironmentVariable(ServerHostVariable);
        if (string.IsNullOrEmpty(host)) host = "127.0.0.1";
        // Only the host part of each URL is swapped; scheme, port, path and query stay as they
        // were.
        GameManager.updataURL = OnHost(GameManager.updataURL, host);
        GameManager.ADConfigURL = OnHost(GameManager.ADConfigURL, host);
        GameManager.MoreGameURL = OnHost(GameManager.MoreGameURL, host);

        BuildScene();
        // The snapshot is taken before the first frame, so Report below prints everything that
        // frame added, showed or hid.
        Dictionary<string, bool> before = Snapshot();
        Host.Frame();
        Report(before);
        Console.WriteLine("Saves in " + Application.persistentDataPath);
        Console.WriteLine("Commands: tap PATH, wait SECONDS, show, quit");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The count of 2 keeps the whole rest of the line as the second word, so a path with
            // spaces in it stays in one piece.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            // State, URL count and scene are all taken before the command, so the lines printed
            // after it show only what this command changed.
            before = Snapshot();
            int urls = Host.OpenedURLs.Count;
            string scene = Host.LoadedScene;
            try
            {
                if (words[0] == "tap" && words.Length == 2)
                {
                    // GameObject.Find returns only active objects, so a hidden object cannot be
                    // tapped and gives the message below.
                    GameObject go = GameObject.Find(words[1]);
                    // This continue skips the report, since nothing ran.
                    if (go == null) { Console.WriteLine("no active object at " + words[1]); continue; }
                    Host.Tap(go);
                    Host.Frame();
                }
                else if (words[0] == "wait" && words.Length == 2)
                {
                    // Each pass is one frame of 1/30 s, so "wait 1" runs about 30 frames, and zero
                    // or a negative number runs none. A number that does not parse throws, and the
                    // catch below prints it.
                    for (float t = 0; t < float.Parse(words[1]); t += 1f / 30f)
                    {
                        Host.Frame();
                        // The sleep keeps the frames close to 30 per second of real time.
                        Thread.Sleep(33);
                    }
                }
                else if (words[0] == "show") { Show(); continue; }
                else { Console.WriteLine("Commands: tap PATH, wait SECONDS, show, quit"); continue; }
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            // Reached after a tap, a wait or an error; show and unknown words skip it through
            // continue.
            Report(before);
            // Only the URLs opened since this command started are printed, counted from the length
            // saved before it.
            for (int i = urls; i < Host.OpenedURLs.Count; i++) Console.WriteLine("opened URL " + Host.OpenedURLs[i]);
            if (Host.LoadedScene != scene) Console.WriteLine("loaded scene " + Host.LoadedScene);
        }
    }

    /// <summary>
    /// The UriBuilder constructor throws for a string it cannot read as a URL, which stops Main
    /// before the scene is built.
    /// </summary>
    static string OnHost(string url, string host)
    {
        UriBuilder b = new UriBuilder(url);
        b.Host = host;
        return b.Uri.ToString();
    }

    /// <summary>
    /// The lock has three wheels of digits 1 to 3; the code 2-3-1 opens the drawer with the key.
    /// </summary>
    static void BuildScene()
    {
        // Host.Make takes a slash path and the component types to add, as used for every object
        // below.
        Host.Make("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text", typeof(Text));
        Host.Make("Canvas_talk/Root");
        Host.Make("Canvas_ui", typeof(uiManager), typeof(addMusicManager));
        GameManager.cur_level = 22;
        // The scene manager goes on Canvas_scene, the parent of PanelRoot, and not on PanelRoot
        // itself.
        gameSceneManager scene = Host.Make("Canvas_scene/PanelRoot").transform.parent.gameObject.AddComponent<gameSceneManager>();
        scene.itemBar = Host.Make("Canvas_ui/Root/itemBar").transform;
        GameManager.GetInstance();

        GameObject drawer = Host.Make("Canvas_scene/PanelRoot/drawer", typeof(baseGuizi), typeof(Image));
        Host.Make("Canvas_scene/PanelRoot/drawer/key", typeof(Image));
        baseGuizi drawerStep = drawer.GetComponent<baseGuizi>();
        drawerStep.saveOpenInfoKey = "g22_drawer";
        drawerStep.LevelInGame = 22;
        // The drawer starts hidden; solving the lock shows it through openOBJ.
        drawer.SetActive(false);

        GameObject panel = Host.Make("Canvas_scene/PanelRoot/mima");
        panel.SetActive(false);
        g22_mima codeLock = panel.AddComponent<g22_mima>();
        codeLock.saveOpenInfoKey = "g22_mima";
        // With nothing saved under "g22_mima", the lock counts as shown.
        codeLock.DefaultValue = true;
        codeLock.LevelInGame = 22;
        codeLock.answer = new[] { 2, 3, 1 };
        codeLock.btns = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // The wheels are named "1", "2" and "3", each with children digit1 to digit3.
            codeLock.btns[i] = Host.Make("Canvas_scene/PanelRoot/mima/" + (i + 1), typeof(Image)).transform;
            for (int digit = 1; digit <= 3; digit++)
                Host.Make("Canvas_scene/PanelRoot/mima/" + (i + 1) + "/digit" + digit, typeof(Image));
        }
        // The drawer is shown and the lock panel hidden when onOpen of baseGuizi runs for the
        // lock. The drawer's state is then saved under "g22_drawer" with the lock's level 22 and
        // scene 0, because sceneInGame is never set here.
        codeLock.openOBJ = new[] { drawer.transform };
        codeLock.closeOBJ = new[] { panel.transform };
        panel.SetActive(true);
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so hidden roots are missed.
    /// GetComponentsInChildren(true) still walks the hidden children of each active root, so the
    /// hidden drawer under PanelRoot is listed.
    /// </summary>
    static IEnumerable<Transform> Tree()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null)
                foreach (Transform c in t.GetComponentsInChildren<Transform>(true)) yield return c;
    }

    static string PathOf(Transform t)
    {
        // The path is built from the root down, for example "Canvas_scene/PanelRoot/drawer", the
        // same form that GameObject.Find and tap take.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static Dictionary<string, bool> Snapshot()
    {
        Dictionary<string, bool> state = new Dictionary<string, bool>();
        // Siblings with the same name give the same path, so the later one overwrites the earlier.
        // activeSelf ignores the parents, so a child of a hidden parent still counts as shown.
        foreach (Transform t in Tree()) state[PathOf(t)] = t.gameObject.activeSelf;
        return state;
    }

    /// <summary>Prints what appeared, was shown, hidden or removed since the snapshot, and the new texts.</summary>
    static void Report(Dictionary<string, bool> before)
    {
        Dictionary<string, bool> now = Snapshot();
        foreach (KeyValuePair<string, bool> p in now)
        {
            // A new object gets "+", plus "(hidden)" when it starts inactive; a known object whose
            // activeSelf flipped gets "shown" or "hidden".
            if (!before.TryGetValue(p.Key, out bool was)) Console.WriteLine("+ " + p.Key + (p.Value ? "" : " (hidden)"));
            else if (was != p.Value) Console.WriteLine((p.Value ? "shown " : "hidden ") + p.Key);
            if (p.Value && !before.ContainsKey(p.Key))
            {
                // Find returns null for an object under a hidden parent, and the ?. then skips its
                // text.
                Text text = GameObject.Find(p.Key)?.GetComponent<Text>();
                if (text != null && text.text != "") Console.WriteLine("  \"" + text.text + "\"");
            }
        }
        // Paths present before but gone now are printed with "-".
        foreach (string path in before.Keys) if (!now.ContainsKey(path)) Console.WriteLine("- " + path);
    }

    static void Show()
    {
        foreach (Transform t in Tree())
        {
            // Depth is the number of slashes in the path, so "Canvas_ui/Root" has depth 1 and is
            // indented by two spaces.
            int depth = PathOf(t).Split('/').Length - 1;
            Text text = t.GetComponent<Text>();
            Console.WriteLine(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (hidden)")
                + (text != null && text.text != "" ? " \"" + text.text + "\"" : ""));
        }
    }
}
