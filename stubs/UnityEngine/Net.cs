// Stand-in for the engine (UnityEngine 4.x API): WWW and WWWForm read local files (file://, plain
// paths, StreamingAssets); any other address answers with an error, as with no network.
// An AssetBundle is a blank placeholder. Android Java bridges return defaults.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed partial class WWWForm
    {
    }

    public sealed partial class WWW : IDisposable
    {
        byte[] mBytes;
        string mError;
        public string url { get; private set; }
        public WWW(string url) { this.url = url; Fetch(); }
        public WWW(string url, WWWForm form) : this(url) { }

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
        public string error { get { return mError; } }
        public byte[] bytes { get { return mBytes ?? new byte[0]; } }
        public string text { get { return mBytes == null ? "" : Encoding.UTF8.GetString(mBytes); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(mBytes); t.name = url; return t; } }
        public AssetBundle assetBundle { get { return mBytes == null ? null : new AssetBundle { name = url }; } }
        public void Dispose() { }
        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
    }

    public sealed partial class AssetBundle : Object
    {
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle { name = "bundle" }; }
    }

    public partial class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        internal AndroidJavaObject() { }
        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Default<ReturnType>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Default<ReturnType>(); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Default<FieldType>(); }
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
        public AndroidJavaClass(string className) { }
    }
}
