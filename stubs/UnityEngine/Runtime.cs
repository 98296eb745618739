// Stand-in for the engine (UnityEngine 4.x API): yield instructions, the simulated clock,
// Application (scenes, paths, platform), Debug, PlayerPrefs (a real file), Resources and the
// other static services. Headless: no screen, input devices or network beyond local files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Internal;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int waitFrame = -1;
        internal float waitUntil;
        internal object waitFor;
        internal Coroutine() { }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public partial class AsyncOperation : YieldInstruction
    {
        bool mDone;
        public bool isDone { get { return mDone; } }
        /// <summary>
        /// Progress is only ever 0 or 1 in this stub, unlike Unity, which reports values in between
        /// while an operation runs.
        /// </summary>
        public float progress { get { return mDone ? 1f : 0f; } }
        internal void Finish() { mDone = true; }
    }
    public sealed partial class ResourceRequest : AsyncOperation
    {
        internal Object mAsset;
        public Object asset { get { return mAsset; } }
    }

    public static partial class Time
    {
        static float mTime, mDelta, mUnscaled, mReal;
        static int mFrame;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get { return mTime; } }
        public static float deltaTime { get { return mDelta; } }
        public static float unscaledTime { get { return mUnscaled; } }
        public static float realtimeSinceStartup { get { return mReal; } }
        public static int frameCount { get { return mFrame; } }
        internal static void Advance(float dt)
        {
            mFrame++;
            mUnscaled += dt; mReal += dt;
            mDelta = dt * timeScale; mTime += mDelta;
        }
        internal static void Reset() { mTime = mDelta = mUnscaled = mReal = 0; mFrame = 0; timeScale = 1f; }
    }

    public sealed partial class Application
    {
        public static event LogCallback logMessageReceived;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static void RaiseLog(string c, string s, LogType t) { LogCallback h = logMessageReceived; if (h != null) h(c, s, t); }

        /// <summary>
        /// This stub always reports Android and a mobile platform, whatever the host, unlike Unity,
        /// which reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get { return Player.NetworkReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; } }

        static string mData, mStreaming;
        public static string persistentDataPath
        {
            get
            {
                if (mData == null)
                {
                    string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    if (string.IsNullOrEmpty(d)) d = Path.Combine(Path.GetTempPath(), "cardgame-data");
                    Directory.CreateDirectory(d);
                    mData = d;
                }
                return mData;
            }
        }
        public static string temporaryCachePath { get { string d = Path.Combine(persistentDataPath, "cache"); Directory.CreateDirectory(d); return d; } }
        public static string streamingAssetsPath
        {
            get
            {
                if (mStreaming == null)
                {
                    string d = Environment.GetEnvironmentVariable("GAME_STREAMING_ASSETS");
                    for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); string.IsNullOrEmpty(d) && dir != null; dir = dir.Parent)
                        if (Directory.Exists(Path.Combine(dir.FullName, "StreamingAssets"))) d = Path.Combine(dir.FullName, "StreamingAssets");
                    mStreaming = string.IsNullOrEmpty(d) ? Path.Combine(AppContext.BaseDirectory, "StreamingAssets") : d;
                }
                return mStreaming;
            }
        }
        public static string dataPath { get { return Path.GetDirectoryName(streamingAssetsPath.TrimEnd('/')); } }
        // Lets the host or a test point the data folders elsewhere (null: back to the defaults).
        internal static void SetPaths(string data, string streaming) { mData = data; mStreaming = streaming; }

        public static string loadedLevelName { get { return Player.loadedLevelName; } }
        public static bool isLoadingLevel { get { return Player.IsLoading; } }
        public static void LoadLevel(string name) { Player.RequestLoad(name, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Player.RequestLoad(name, true); }
        /// <summary>
        /// Only logs the address in this stub; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); Player.QuitRequested = true; }
    }

    public sealed partial class Debug
    {
        static void Write(string prefix, object message, LogType type)
        {
            string s = message == null ? "Null" : message.ToString();
            Player.Output(prefix + s);
            Application.RaiseLog(s, "", type);
        }
        public static void Log(object message) { Write("", message, LogType.Log); }
        public static void LogError(object message) { Write("Error: ", message, LogType.Error); }
        public static void LogException(Exception exception) { Write("Exception: ", exception, LogType.Exception); }
    }

    // Kept for real in a file under Application.persistentDataPath.
    public sealed partial class PlayerPrefs
    {
        static Dictionary<string, string> store;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
        static Dictionary<string, string> Store
        {
            get
            {
                if (store == null)
                {
                    store = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('\t');
                            if (i > 0) store[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                        }
                }
                return store;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else b.Append(s[i]);
            }
            return b.ToString();
        }
        /// <summary>
        /// Every change writes the whole file here, unlike Unity, which writes to disk on Save or
        /// on quit.
        /// </summary>
        static void Set(string key, string v) { Store[key] = v; Save(); }
        static string Get(string key, char kind) { string v; return Store.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null; }
        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + (value ?? "")); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); int r; return v != null && int.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); float r; return v != null && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Store.Remove(key)) Save(); }
        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (var p in Store) b.Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
            File.WriteAllText(FilePath, b.ToString());
        }
        // Forgets the cached values so the next read comes from the file (after the data folder changed).
        internal static void Reload() { store = null; }
    }

    public sealed partial class PlayerPrefsException : Exception { }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    // Missing prefabs and art are blank placeholders named after their path; a TextAsset comes from a
    // real file under StreamingAssets/Resources when there is one.
    public sealed partial class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static void Reset() { loaded.Clear(); }

        static string FindFile(string path)
        {
            string dir = Path.Combine(Application.streamingAssetsPath, "Resources");
            string full = Path.Combine(dir, path);
            string d = Path.GetDirectoryName(full);
            if (!Directory.Exists(d)) return null;
            string name = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(d))
                if (Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name) return f;
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Object o;
            // The asset at a path is found by a load of any type that it is.
            if (loaded.TryGetValue(path, out o) && o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
            string key = path + "|" + systemTypeInstance.FullName;
            if (loaded.TryGetValue(key, out o) && o != null) return o;
            o = Make(path, systemTypeInstance);
            if (o != null) { loaded[key] = o; if (!loaded.ContainsKey(path)) loaded[path] = o; }
            return o;
        }

        static Object Make(string path, Type type)
        {
            string name = Path.GetFileName(path);
            string file = FindFile(path);
            if (type == typeof(Object) && path.StartsWith("Textures/")) type = typeof(Texture2D);
            if (type == typeof(TextAsset) || (type == typeof(Object) && file != null))
            {
                if (file == null) return null;
                TextAsset t = new TextAsset(File.ReadAllBytes(file));
                t.name = name;
                return t;
            }
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                GameObject g = new GameObject(name, true);
                g.placeholder = true;
                return g;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject g = new GameObject(name, true);
                g.placeholder = true;
                return g.GetComponent(type);
            }
            return Placeholders.Blank(type, name);
        }

        /// <summary>
        /// The request is already done when returned in this stub; Unity completes it on a later
        /// frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { ResourceRequest r = new ResourceRequest(); r.mAsset = Load(path, type); r.Finish(); return r; }
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Finish(); return op; }
    }

    public sealed partial class SystemInfo
    {
        public static string deviceModel { get { return "Headless"; } }
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
        public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
    }

    public sealed partial class Handheld
    {
        /// <summary>
        /// Plays nothing and returns at once in this stub; Unity shows the movie until it ends.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
    }

    public partial struct Resolution
    {
        public int width, height, refreshRate;
    }

    public sealed partial class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    // No devices: nothing is pressed; the host delivers clicks as messages.
    public sealed partial class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Player.KeyDown(key); }
        /// <summary>
        /// Always false in this stub, unlike Unity, which reports the button state.
        /// </summary>
        public static bool GetMouseButton(int button) { return false; }
    }

    public sealed partial class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public partial struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
        public override string ToString() { return "0"; }
    }
    public sealed partial class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }
}
