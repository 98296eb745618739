// Stand-in for the engine (UnityEngine 4.x API): assets (textures, materials, shaders, fonts, sounds,
// meshes, text) as blank placeholders that keep what is set on them; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className) { Type t = Internal.Player.FindType(className); return t == null ? null : CreateInstance(t); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public void SetDirty() { }
    }

    public partial class TextAsset : Object
    {
        readonly byte[] mBytes;
        public TextAsset() { mBytes = new byte[0]; }
        internal TextAsset(byte[] bytes) { mBytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(mBytes); } }
        public byte[] bytes { get { return mBytes; } }
        public override string ToString() { return text; }
    }

    public partial class Texture : Object
    {
        internal int mWidth = 2, mHeight = 2;
        public virtual int width { get { return mWidth; } set { mWidth = value; } }
        public virtual int height { get { return mHeight; } set { mHeight = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
        public float mipMapBias { get; set; }
        public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
        public int GetNativeTextureID() { return 0; }
    }

    public sealed partial class Texture2D : Texture
    {
        Color32[] mPixels;
        public TextureFormat format { get; private set; }
        public int mipmapCount { get { return 1; } }
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { mWidth = width; mHeight = height; this.format = format; mPixels = new Color32[Math.Max(0, width * height)]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
        public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < t.mPixels.Length; i++) t.mPixels[i] = new Color32(255, 255, 255, 255); return t; } }
        public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }
        public Color GetPixel(int x, int y) { return In(x, y) ? (Color)mPixels[y * mWidth + x] : Color.clear; }
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * (mWidth - 1)), (int)(v * (mHeight - 1))); }
        public void SetPixel(int x, int y, Color c) { if (In(x, y)) mPixels[y * mWidth + x] = c; }
        bool In(int x, int y) { return x >= 0 && y >= 0 && x < mWidth && y < mHeight; }
        public Color[] GetPixels() { return Array.ConvertAll(mPixels, c => (Color)c); }
        public Color[] GetPixels(int miplevel) { return GetPixels(); }
        public Color[] GetPixels(int x, int y, int w, int h) { Color[] r = new Color[w * h]; for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j); return r; }
        public Color32[] GetPixels32() { return (Color32[])mPixels.Clone(); }
        public void SetPixels(Color[] colors) { for (int i = 0; i < colors.Length && i < mPixels.Length; i++) mPixels[i] = colors[i]; }
        public void SetPixels(int x, int y, int w, int h, Color[] colors) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]); }
        public void SetPixels32(Color32[] colors) { for (int i = 0; i < colors.Length && i < mPixels.Length; i++) mPixels[i] = colors[i]; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int width, int height) { mWidth = width; mHeight = height; mPixels = new Color32[width * height]; return true; }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(width, height); }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public bool LoadImage(byte[] data)
        {
            // PNG: the size sits in the IHDR chunk; other data leaves a blank 2x2 image.
            if (data != null && data.Length > 24 && data[0] == 0x89 && data[1] == 'P')
            {
                int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                if (w > 0 && h > 0 && w <= 8192 && h <= 8192) return Resize(w, h);
            }
            return data != null && data.Length > 0;
        }
        public byte[] EncodeToPNG() { return new byte[0]; }
        public byte[] EncodeToJPG() { return new byte[0]; }
        public byte[] EncodeToJPG(int quality) { return new byte[0]; }
        public void Compress(bool highQuality) { }
        public Rect[] PackTextures(Texture2D[] textures, int padding) { return new Rect[textures.Length]; }
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize) { return new Rect[textures.Length]; }
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable) { return new Rect[textures.Length]; }
    }

    public sealed partial class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool isPowerOfTwo { get; set; }
        public bool useMipMap { get; set; }
        public int antiAliasing { get; set; }
        public RenderTexture(int width, int height, int depth) { mWidth = width; mHeight = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth) { this.format = format; }
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
        public static void ReleaseTemporary(RenderTexture temp) { }
        public bool Create() { return true; }
        public void Release() { }
        public bool IsCreated() { return true; }
        public void DiscardContents() { }
    }

    public sealed partial class Shader : Object
    {
        public Shader() { }
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
        public bool isSupported { get { return true; } }
        public int maximumLOD { get; set; }
        public int renderQueue { get { return 3000; } }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
        public static void SetGlobalColor(string propertyName, Color color) { }
        public static void SetGlobalFloat(string propertyName, float value) { }
        public static void SetGlobalTexture(string propertyName, Texture tex) { }
        public static void WarmupAllShaders() { }
    }

    public partial class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { if (source != null) { shader = source.shader; renderQueue = source.renderQueue; foreach (var p in source.props) props[p.Key] = p.Value; } }
        public Material(string contents) { }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 3000;
        public int passCount { get { return 1; } }
        public string[] shaderKeywords { get; set; } = new string[0];
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        T Get<T>(string n, T d) { object v; return props.TryGetValue(n, out v) && v is T ? (T)v : d; }
        public bool HasProperty(string propertyName) { return true; }
        public void SetColor(string n, Color c) { props[n] = c; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetFloat(string n, float v) { props[n] = v; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetInt(string n, int v) { props[n] = (float)v; }
        public int GetInt(string n) { return (int)Get(n, 0f); }
        public void SetVector(string n, Vector4 v) { props[n] = v; }
        public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public void SetTextureOffset(string n, Vector2 v) { props[n + "_ST_o"] = v; }
        public Vector2 GetTextureOffset(string n) { return Get(n + "_ST_o", Vector2.zero); }
        public void SetTextureScale(string n, Vector2 v) { props[n + "_ST_s"] = v; }
        public Vector2 GetTextureScale(string n) { return Get(n + "_ST_s", Vector2.one); }
        public void SetMatrix(string n, Matrix4x4 m) { props[n] = m; }
        public void SetPass(int pass) { }
        public void CopyPropertiesFromMaterial(Material m) { if (m != null) foreach (var p in m.props) props[p.Key] = p.Value; }
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
        public bool IsKeywordEnabled(string keyword) { return false; }
    }

    public sealed partial class Sprite : Object
    {
        public Rect rect { get; internal set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; internal set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0)); } }
        public Texture2D texture { get; internal set; }
        public float pixelsPerUnit { get; internal set; } = 100f;
        public Vector4 border { get; internal set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit }; }
    }

    public partial struct CharacterInfo
    {
        public int index, size;
        public float width;
        public Rect uv, vert;
        public bool flipped;
        public FontStyle style;
        public int advance { get { return (int)width; } set { width = value; } }
        public int glyphWidth { get { return (int)vert.width; } }
        public int glyphHeight { get { return (int)Math.Abs(vert.height); } }
        public int minX { get { return (int)vert.x; } }
        public int maxX { get { return (int)vert.xMax; } }
        public int minY { get { return (int)vert.yMax; } }
        public int maxY { get { return (int)vert.y; } }
    }

    // A font without glyph art: every character is a box half as wide as the size asked.
    public sealed partial class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
        public string[] fontNames { get; set; } = new string[0];
        public CharacterInfo[] characterInfo { get; set; } = new CharacterInfo[0];
        public bool dynamic { get { return true; } }
        public int ascent { get { return 16; } }
        public int lineHeight { get { return 20; } }
        public int fontSize { get { return 16; } }
        public static event Action<Font> textureRebuilt;
        public event FontTextureRebuildCallback textureRebuildCallback;
        public delegate void FontTextureRebuildCallback();
        public bool HasCharacter(char c) { return true; }
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 16, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            if (size <= 0) size = 16;
            float w = ch < 128 ? size * 0.5f : size;
            info = new CharacterInfo { index = ch, size = size, style = style, width = w, uv = new Rect(0, 0, 0, 0), vert = new Rect(0, 0, w, -size) };
            return true;
        }
        public static string[] GetOSInstalledFontNames() { return new string[0]; }
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname); }
    }

    public sealed partial class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples { get { return (int)(length * frequency); } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
        public bool isReadyToPlay { get { return true; } }
        public bool GetData(float[] data, int offsetSamples) { return true; }
        public bool SetData(float[] data, int offsetSamples) { return true; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) { return new AudioClip { name = name, length = lengthSamples / (float)frequency }; }
    }

    public sealed partial class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }
        public int subMeshCount { get; set; } = 1;
        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; colors32 = new Color32[0]; normals = new Vector3[0]; tangents = new Vector4[0]; }
        public void MarkDynamic() { }
        public void RecalculateBounds() { if (vertices.Length == 0) { bounds = new Bounds(); return; } Bounds b = new Bounds(vertices[0], Vector3.zero); foreach (Vector3 v in vertices) b.Encapsulate(v); bounds = b; }
        public void RecalculateNormals() { }
        public void Optimize() { }
        public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
        public int[] GetTriangles(int submesh) { return triangles; }
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { triangles = indices; }
    }
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public partial class Motion : Object { }

    public sealed partial class AnimationEvent
    {
        public float time, floatParameter;
        public int intParameter;
        public string functionName, stringParameter;
        public Object objectReferenceParameter;
    }

    public sealed partial class AnimationClip : Motion
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public Bounds localBounds { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { var l = new List<AnimationEvent>(events); l.Add(evt); events = l.ToArray(); }
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
        public void ClearCurves() { }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed partial class PhysicMaterial : Object { }
    public partial class RuntimeAnimatorController : Object { }
}
