// Stand-in for the engine (UnityEngine 4.x API): built-in components (renderers, camera, sound,
// animation, particles, colliders). They keep what is set on them; nothing is drawn, played or
// simulated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] mMaterials = new Material[0];
        /// <summary>
        /// Unlike Unity, the getter returns the shared material itself instead of a copy made for
        /// this renderer.
        /// </summary>
        public Material material { get { if (mMaterials.Length == 0 || mMaterials[0] == null) mMaterials = new[] { new Material() }; return mMaterials[0]; } set { mMaterials = new[] { value }; } }
        public Material sharedMaterial { get { return mMaterials.Length > 0 ? mMaterials[0] : null; } set { mMaterials = new[] { value }; } }
        public Material[] materials { get { return mMaterials; } set { mMaterials = value ?? new Material[0]; } }
        public int sortingOrder { get; set; }
    }

    public partial class Behaviour
    {
    }

    public sealed partial class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// Setting does nothing, so the ratio always comes from the pixel size; in Unity a set
        /// aspect holds until ResetAspect.
        /// </summary>
        public float aspect { get { return pixelHeight > 0 ? pixelWidth / pixelHeight : 1f; } set { } }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); } }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public RenderTexture targetTexture { get; set; }
        float HalfHeight { get { return orthographic ? orthographicSize : 1f; } }
        // Orthographic mapping between the camera's view and the screen (enough for UI placement).
        public Vector3 ViewportToWorldPoint(Vector3 p) { float h = HalfHeight, w = h * aspect; return transform.TransformPoint(new Vector3((p.x * 2 - 1) * w, (p.y * 2 - 1) * h, p.z)); }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 l = transform.InverseTransformPoint(p); float h = HalfHeight, w = h * aspect; return new Vector3((l.x / w + 1) / 2, (l.y / h + 1) / 2, l.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public void Render() { }
    }

    public sealed partial class Light : Behaviour { }

    public sealed partial class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed partial class AnimationState : TrackedReference
    {
    }
    public partial class TrackedReference { }

    // Legacy animation: it holds no clips.
    public sealed partial class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
    }

    // Mecanim: nothing runs.
    public sealed partial class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    // Particles: nothing is emitted.
    public sealed partial class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public sealed partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
}
