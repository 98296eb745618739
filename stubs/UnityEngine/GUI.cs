// Stand-in for the engine (UnityEngine 4.x API): graphics calls. Headless: nothing is drawn.
namespace UnityEngine
{
    public sealed partial class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }
}
