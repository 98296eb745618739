// Stand-in for the engine (UnityEngine 4.x API): WWW and WWWForm read local files (file://, plain
// paths, StreamingAssets); any other address answers with an error, as with no network. AssetBundle
// gives blank placeholders by name. Android Java bridges return defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Internal;

namespace UnityEngine
{
    public sealed partial class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
        readonly Dictionary<string, string> mHeaders = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, fieldName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents ?? new byte[0])); }
        public Dictionary<string, string> headers { get { return mHeaders; } }
        public byte[] data
        {
            get
            {
                StringBuilder b = new StringBuilder();
                foreach (var f in fields) { if (b.Length > 0) b.Append('&'); b.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(Encoding.UTF8.GetString(f.Value))); }
                return Encoding.UTF8.GetBytes(b.ToString());
            }
        }
    }

    public sealed partial class WWW : IDisposable
    {
        byte[] mBytes;
        string mError;
        public string url { get; private set; }
        public WWW(string url) { this.url = url; Fetch(); }
        public WWW(string url, WWWForm form) : this(url) { }
        public WWW(string url, byte[] postData) : this(url) { }
        public WWW(string url, byte[] postData, Hashtable headers) : this(url) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        void Fetch()
        {
            string path = url ?? "";
            if (path.StartsWith("jar:file://"))
            {
                int i = path.IndexOf("!/assets/", StringComparison.Ordinal);
                path = i >= 0 ? Path.Combine(Application.streamingAssetsPath, path.Substring(i + 9)) : path;
            }
            else if (path.StartsWith("file://")) path = path.Substring(7);
            else if (path.Contains("://")) { mError = "Couldn't resolve host (headless stand-in: no network)"; return; }
            try { mBytes = File.ReadAllBytes(Uri.UnescapeDataString(path)); }
            catch (Exception e) { mError = "Couldn't open file " + path + ": " + e.Message; }
        }

        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public float uploadProgress { get { return 1f; } }
        public int bytesDownloaded { get { return mBytes == null ? 0 : mBytes.Length; } }
        public string error { get { return mError; } }
        public byte[] bytes { get { return mBytes ?? new byte[0]; } }
        public int size { get { return bytes.Length; } }
        public string text { get { return mBytes == null ? "" : Encoding.UTF8.GetString(mBytes); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(mBytes); t.name = url; return t; } }
        public Texture2D textureNonReadable { get { return texture; } }
        public AudioClip audioClip { get { return new AudioClip { name = url }; } }
        public AudioClip GetAudioClip(bool threeD) { return audioClip; }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return audioClip; }
        public AssetBundle assetBundle { get { return mBytes == null ? null : new AssetBundle { name = url }; } }
        public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }
        public ThreadPriority threadPriority { get; set; }
        public void LoadImageIntoTexture(Texture2D tex) { if (tex != null) tex.LoadImage(mBytes); }
        public void Dispose() { }
        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' ')); }
        public static string UnEscapeURL(string s, Encoding e) { return UnEscapeURL(s); }
    }

    public sealed partial class AssetBundle : Object
    {
        public Object mainAsset { get { return Load(name); } }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle { name = "bundle" }; }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { AssetBundleCreateRequest r = new AssetBundleCreateRequest(); r.mBundle = CreateFromMemoryImmediate(binary); r.Finish(); return r; }
        public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? new AssetBundle { name = Path.GetFileNameWithoutExtension(path) } : null; }
        public bool Contains(string name) { return true; }
        public Object Load(string name) { return Load(name, typeof(GameObject)); }
        public Object Load(string name, Type type) { return Resources.Load(name, type == typeof(Object) ? typeof(GameObject) : type); }
        public T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
        public Object LoadAsset(string name) { return Load(name); }
        public Object LoadAsset(string name, Type type) { return Load(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return Load<T>(name); }
        public AssetBundleRequest LoadAsync(string name, Type type) { AssetBundleRequest r = new AssetBundleRequest(); r.mAsset = Load(name, type); r.Finish(); return r; }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }
        public Object[] LoadAll() { return new Object[0]; }
        public Object[] LoadAll(Type type) { return new Object[0]; }
        public string[] GetAllAssetNames() { return new string[0]; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public partial class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
        internal AndroidJavaObject() { }
        internal string ClassName;
        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Default<ReturnType>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Default<ReturnType>(); }
        public FieldType Get<FieldType>(string fieldName) { return Default<FieldType>(); }
        public void Set<FieldType>(string fieldName, FieldType val) { }
        public FieldType GetStatic<FieldType>(string fieldName) { return Default<FieldType>(); }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public void Dispose() { }
        // Strings come back empty; Java objects as stand-ins that answer defaults in turn.
        static T Default<T>()
        {
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
            return default(T);
        }
    }
    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { ClassName = className; }
    }
    public partial class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }
        public AndroidJavaProxy(AndroidJavaClass javaInterface) { this.javaInterface = javaInterface; }
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) { return null; }
    }
    public sealed partial class AndroidJNI
    {
        public static int AttachCurrentThread() { return 0; }
        public static int DetachCurrentThread() { return 0; }
    }
    public sealed partial class AndroidJNIHelper
    {
        public static bool debug { get; set; }
    }
}
