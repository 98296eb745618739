// Stand-in for the engine (UnityEngine 4.x API): assets (textures, materials, shaders, fonts, sounds,
// text) as blank placeholders that keep what is set on them; nothing is drawn or played.
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        readonly byte[] mBytes;
        public TextAsset() { mBytes = new byte[0]; }
        internal TextAsset(byte[] bytes) { mBytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(mBytes); } }
        public override string ToString() { return text; }
    }

    public partial class Texture : Object
    {
        internal int mWidth = 2, mHeight = 2;
        public virtual int width { get { return mWidth; } set { mWidth = value; } }
        public virtual int height { get { return mHeight; } set { mHeight = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public sealed partial class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { mWidth = width; mHeight = height; this.format = format; }
        public void Apply() { }
        public bool Resize(int width, int height) { mWidth = width; mHeight = height; return true; }
        public void ReadPixels(Rect source, int destX, int destY) { }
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
        /// <summary>
        /// Gives an empty array, unlike Unity, which encodes the texture's pixels as PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public sealed partial class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTexture(int width, int height, int depth) { mWidth = width; mHeight = height; this.depth = depth; }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public sealed partial class Shader : Object
    {
        public Shader() { }
        /// <summary>
        /// Any name gives a new shader here; Unity gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    public partial class Material : Object
    {
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 3000;
        public void SetVector(string n, Vector4 v) { }
    }

    public sealed partial class Sprite : Object
    {
    }

    // A font without glyph art.
    public sealed partial class Font : Object
    {
        public Font() { }
    }

    public sealed partial class AudioClip : Object
    {
    }
}
