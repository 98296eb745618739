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
        public float progress { get { return mDone ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() { mDone = true; }
    }
    public sealed partial class ResourceRequest : AsyncOperation
    {
        internal Object mAsset;
        public Object asset { get { return mAsset; } }
    }
    public sealed partial class AssetBundleRequest : AsyncOperation
    {
        internal Object mAsset;
        public Object asset { get { return mAsset; } }
        public Object[] allAssets { get { return new[] { mAsset }; } }
    }
    public sealed partial class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle mBundle;
        public AssetBundle assetBundle { get { return mBundle; } }
    }

    public static partial class Time
    {
        static float mTime, mDelta, mUnscaled, mUnscaledDelta, mLevelStart, mReal;
        static int mFrame;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 0.333f;
        public static int captureFramerate;
        public static float time { get { return mTime; } }
        public static float deltaTime { get { return mDelta; } }
        public static float smoothDeltaTime { get { return mDelta; } }
        public static float unscaledTime { get { return mUnscaled; } }
        public static float unscaledDeltaTime { get { return mUnscaledDelta; } }
        public static float realtimeSinceStartup { get { return mReal; } }
        public static float timeSinceLevelLoad { get { return mTime - mLevelStart; } }
        public static float fixedTime { get { return mTime; } }
        public static int frameCount { get { return mFrame; } }
        public static int renderedFrameCount { get { return mFrame; } }
        internal static void Advance(float dt)
        {
            mFrame++;
            mUnscaledDelta = dt; mUnscaled += dt; mReal += dt;
            mDelta = dt * timeScale; mTime += mDelta;
        }
        internal static void LevelLoaded() { mLevelStart = mTime; }
        internal static void Reset() { mTime = mDelta = mUnscaled = mUnscaledDelta = mLevelStart = mReal = 0; mFrame = 0; timeScale = 1f; }
    }

    public sealed partial class Application
    {
        public static event LogCallback logMessageReceived;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static void RegisterLogCallback(LogCallback handler) { logMessageReceived += handler; }
        public static void RegisterLogCallbackThreaded(LogCallback handler) { logMessageReceived += handler; }
        internal static void RaiseLog(string c, string s, LogType t) { LogCallback h = logMessageReceived; if (h != null) h(c, s, t); }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool isConsolePlatform { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "4.7.2f1"; } }
        public static string bundleIdentifier { get { return "com.example.cardgame"; } }
        public static string productName { get { return "cardgame"; } }
        public static string companyName { get { return "example"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static NetworkReachability internetReachability { get { return Player.NetworkReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; } }
        public static bool genuine { get { return true; } }
        public static bool genuineCheckAvailable { get { return false; } }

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
        public static int loadedLevel { get { return Player.loadedLevel; } }
        public static int levelCount { get { return Player.SceneCount; } }
        public static bool isLoadingLevel { get { return Player.IsLoading; } }
        public static void LoadLevel(string name) { Player.RequestLoad(name, false); }
        public static void LoadLevel(int index) { LoadLevel(Player.SceneName(index) ?? ("#" + index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Player.RequestLoad(name, true); }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Player.SceneName(index) ?? ("#" + index)); }
        public static void LoadLevelAdditive(string name) { Player.RequestLoad(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Player.RequestLoad(name, true); }
        public static bool CanStreamedLevelBeLoaded(string name) { return Player.SceneNames.Contains(name); }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); Player.QuitRequested = true; }
        public static void ExternalCall(string functionName, params object[] args) { }
        public static void CaptureScreenshot(string filename) { }
    }

    public sealed partial class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static bool developerConsoleVisible { get; set; }
        static void Write(string prefix, object message, LogType type)
        {
            string s = message == null ? "Null" : message.ToString();
            Player.Output(prefix + s);
            Application.RaiseLog(s, "", type);
        }
        public static void Log(object message) { Write("", message, LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write("Error: ", message, LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("Exception: ", exception, LogType.Exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, string message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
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
        static void Set(string key, string v) { Store[key] = v; Save(); }
        static string Get(string key, char kind) { string v; return Store.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null; }
        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + (value ?? "")); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); int r; return v != null && int.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); float r; return v != null && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Store.Remove(key)) Save(); }
        public static void DeleteAll() { Store.Clear(); Save(); }
        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (var p in Store) b.Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
            File.WriteAllText(FilePath, b.ToString());
        }
        // Forgets the cached values so the next read comes from the file (after the data folder changed).
        internal static void Reload() { store = null; }
    }

    public sealed partial class PlayerPrefsException : Exception { public PlayerPrefsException(string error) : base(error) { } }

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
            string key = path + "|" + systemTypeInstance.FullName;
            Object o;
            if (loaded.TryGetValue(key, out o) && o != null) return o;
            o = Make(path, systemTypeInstance);
            if (o != null) loaded[key] = o;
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

        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static Object[] LoadAll(string path, Type systemTypeInstance) { return (Object[])Array.CreateInstance(systemTypeInstance, 0); }
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type) { ResourceRequest r = new ResourceRequest(); r.mAsset = Load(path, type); r.Finish(); return r; }
        public static Object LoadAssetAtPath(string assetPath, Type type) { return null; }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Finish(); return op; }
        public static Object GetBuiltinResource(Type type, string path) { return Placeholders.Blank(type, path); }
    }

    public sealed partial class SystemInfo
    {
        public static string deviceModel { get { return "Headless"; } }
        public static string deviceName { get { return "headless"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
        public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static string graphicsDeviceName { get { return "Headless"; } }
        public static string graphicsDeviceVendor { get { return "none"; } }
        public static string graphicsDeviceVersion { get { return "OpenGL ES 2.0"; } }
        public static int graphicsShaderLevel { get { return 30; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return "ARMv7"; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsImageEffects { get { return true; } }
        public static bool supportsVibration { get { return true; } }
        public static int maxTextureSize { get { return 4096; } }
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }

    public sealed partial class Handheld
    {
        public static bool PlayFullScreenMovie(string path) { return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor) { return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
        public static void Vibrate() { }
        public static bool use32BitDisplayBuffer { get; set; }
        public static void SetActivityIndicatorStyle(int style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public sealed partial class iPhone
    {
        public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
        public static string vendorIdentifier { get { return ""; } }
        public static string advertisingIdentifier { get { return ""; } }
        public static void SetNoBackupFlag(string path) { }
        public static void ResetNoBackupFlag(string path) { }
    }
    public sealed partial class iPhoneSettings
    {
        public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
        public static string name { get { return ""; } }
        public static string model { get { return ""; } }
    }
    public sealed partial class iPhoneUtils
    {
        public static void PlayMovie(string path, Color bgColor) { }
        public static void Vibrate() { }
        public static bool isApplicationGenuine { get { return true; } }
    }

    public partial struct Resolution
    {
        public int width, height, refreshRate;
    }

    public sealed partial class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get { return 320f; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool showCursor { get; set; }
        public static bool lockCursor { get; set; }
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
        public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { width = w; height = h; }
    }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    // No devices: nothing is pressed; the host delivers clicks as messages.
    public sealed partial class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool touchSupported { get { return true; } }
        public static bool multiTouchEnabled { get; set; }
        public static bool mousePresent { get { return false; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static string inputString { get { return ""; } }
        public static string compositionString { get { return ""; } }
        public static Vector2 compositionCursorPos { get; set; }
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static bool imeIsSelected { get { return false; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }
        public static bool simulateMouseWithTouches { get; set; }
        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return Player.KeyDown(key); }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static void ResetInputAxes() { }
    }

    public sealed partial class TouchScreenKeyboard
    {
        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get { return true; } }
        public bool wasCanceled { get { return false; } }
        public static bool hideInput { get; set; }
        public static bool visible { get { return false; } }
        public static bool isSupported { get { return false; } }
        public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard { text = text }; }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return Open(text); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) { return Open(text); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return Open(text); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) { return Open(text); }
    }

    public sealed partial class Cursor
    {
        public static bool visible { get; set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public sealed partial class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static int pixelLightCount { get; set; }
        public static int masterTextureLimit { get; set; }
        public static ColorSpace activeColorSpace { get { return ColorSpace.Gamma; } }
        public static int GetQualityLevel() { return 0; }
        public static void SetQualityLevel(int index) { }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
    }

    public sealed partial class Caching
    {
        public static bool enabled { get; set; } = true;
        public static bool CleanCache() { return true; }
        public static bool IsVersionCached(string url, int version) { return false; }
    }

    public sealed partial class Gizmos
    {
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public partial struct LayerMask
    {
        int mMask;
        public int value { get { return mMask; } set { mMask = value; } }
        public static implicit operator int(LayerMask m) { return m.mMask; }
        public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.mMask = i; return m; }
        public static int NameToLayer(string layerName) { return layerName == "UI" ? 5 : layerName == "Default" ? 0 : -1; }
        public static string LayerToName(int layer) { return layer == 5 ? "UI" : layer == 0 ? "Default" : ""; }
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }

    public partial struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
        public int port { get { return 0; } }
        public string externalIP { get { return "127.0.0.1"; } }
        public override string ToString() { return "0"; }
    }
    public sealed partial class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
        public static bool isClient { get { return false; } }
        public static bool isServer { get { return false; } }
    }

    public sealed partial class Ping
    {
        public Ping(string address) { ip = address; }
        public bool isDone { get { return true; } }
        public int time { get { return 1; } }
        public string ip { get; private set; }
        public void DestroyPing() { }
    }

    public sealed partial class Profiler
    {
        public static bool enabled { get; set; }
        public static void BeginSample(string name) { }
        public static void EndSample() { }
        public static uint GetMonoUsedSize() { return 0; }
        public static uint GetMonoHeapSize() { return 0; }
        public static uint usedHeapSize { get { return 0; } }
    }
}
