// Stand-in for Unity's player services: Application, Time, Input, Debug, PlayerPrefs (a file under
// persistentDataPath), Resources (prefab files, blank placeholder art), WWW (a real HTTP GET) and
// AsyncOperation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The environment variable that sets persistentDataPath.</summary>
        public const string DataPathVariable = "UNITY_PERSISTENT_DATA_PATH";

        // The host may set these; Host.Reset restores a desktop player's defaults.
        public static RuntimePlatform platform { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        public static int targetFrameRate { get; set; }

        static Application() { ResetDefaults(); }
        internal static void ResetDefaults()
        {
            // These fixed defaults ignore the machine the code runs on, unlike Unity, which
            // reports the real platform, the operating system's language and the current network
            // state.
            platform = RuntimePlatform.LinuxPlayer;
            systemLanguage = SystemLanguage.English;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "escape-room-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Host.OpenedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Host.RequestScene(name);
            return new AsyncOperation();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int frame = Host.frameCount;
        public bool isDone { get { return Host.frameCount > frame; } }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static bool down;
        /// <summary>Where the pointer is; the host moves it with taps and drags.</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Only button 0 can report a press, and any other button gives false, unlike Unity, where
        /// 1 and 2 report the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        internal static void Press(Vector3 at) { mousePosition = at; down = true; }
        internal static void EndFrame() { down = false; }
        internal static void Reset() { down = false; mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context object is dropped, whereas Unity uses it to point at that object in the
        /// Editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    /// <summary>Kept in PlayerPrefs.json under persistentDataPath, written at every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        internal static void Reload() { values = null; }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    /// <summary>
    /// Reads Application.dataPath/Resources: a GameObject from PATH.prefab, text from PATH.txt or
    /// PATH.json. A Sprite or AudioClip is a blank placeholder named after the path's last part.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Dictionary<string, Type> componentTypes;

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out Object found)) return found;
            string file = Path.Combine(Application.dataPath, "Resources", path);
            Object result = null;
            // A placeholder comes back even when no file exists at the path, unlike Unity, which
            // returns null for a missing asset.
            if (type == typeof(Sprite) || type == typeof(AudioClip))
            {
                result = (Object)Activator.CreateInstance(type);
                result.name = path.Substring(path.LastIndexOf('/') + 1);
            }
            else if ((type == typeof(Object) || type == typeof(GameObject)) && File.Exists(file + ".prefab"))
                result = Build(JsonDocument.Parse(File.ReadAllText(file + ".prefab")).RootElement, null);
            else if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string text = File.Exists(file + ".txt") ? file + ".txt" : File.Exists(file + ".json") ? file + ".json" : null;
                if (text != null) result = new TextAsset { text = File.ReadAllText(text), name = Path.GetFileName(path) };
            }
            if (result != null) loaded[key] = result;
            return result;
        }

        static GameObject Build(JsonElement e, Transform parent)
        {
            GameObject go = new GameObject(e.GetProperty("name").GetString(), false);
            go.isAsset = true;
            if (e.TryGetProperty("active", out JsonElement active)) go.activeSelf = active.GetBoolean();
            if (parent != null) { go.transform.parentField = parent; parent.children.Add(go.transform); }
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    Type t = ComponentType(c.GetString());
                    if (t == null) throw new InvalidOperationException("No component type " + c.GetString());
                    go.AddComponent(t);
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement c in children.EnumerateArray()) Build(c, go.transform);
            return go;
        }

        static Type ComponentType(string name)
        {
            if (componentTypes == null)
            {
                componentTypes = new Dictionary<string, Type>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                    foreach (Type t in types)
                        if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !componentTypes.ContainsKey(t.Name))
                            componentTypes[t.Name] = t;
                }
            }
            componentTypes.TryGetValue(name, out Type found);
            return found;
        }
    }

    /// <summary>A real HTTP GET, done when the response or the error arrives.</summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool done;
        public string url { get; private set; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }

        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await client.GetAsync(url);
                    string body = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode) text = body;
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }
    }
}
