// A stand-in for the Unity engine: the built-in components and assets. Drawing, sound, particles
// and animation playback are inert (values are kept); the camera's orthographic conversions and 2D
// colliders (overlap tests, enter messages, impulses) are real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Every camera is treated as orthographic and unrotated here, unlike Unity, which uses
            // the camera's projection and rotation; the screen centre always maps to the camera's
            // x and y.
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public sealed class Canvas : Behaviour { }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;
    }

    /// <summary>Keeps its parameters and current state; nothing plays.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1;
        string state = "Idle";

        public void SetBool(string n, bool v) { parameters[n] = v; }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public void CrossFade(string stateName, float duration) { state = stateName; }
        /// <summary>
        /// The state length is fixed at 1, where Unity gives the length of the playing state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { length = 1 }; }
        /// <summary>
        /// The clip is named after the last CrossFade target ("Idle" before any), not taken from a
        /// controller as in Unity.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) { return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state } } }; }
    }

    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
        /// <summary>
        /// Every clip reports Loaded at once in this stub.
        /// </summary>
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1;
        public float maxDistance { get; set; } = 500;
        public void Play() { }
        public void Stop() { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material mat = new Material();
        public bool enabled { get; set; } = true;
        /// <summary>
        /// The same Material is returned each time; Unity's renderer.material hands out a copy of
        /// the material on first access.
        /// </summary>
        public Material material { get { return mat; } set { mat = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Point, Bilinear, Trilinear }

    /// <summary>A small pixel array; reads outside it give a clear pixel.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = new Color[Math.Max(0, width * height)];
        }
        bool In(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height; }
        /// <summary>
        /// Reads outside the texture give clear here, while Unity clamps or repeats them by the
        /// wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return In(x, y) ? pixels[y * width + x] : Color.clear; }
        public void SetPixel(int x, int y, Color c) { if (In(x, y)) pixels[y * width + x] = c; }
        public Color32[] GetPixels32() { return pixels.Select(p => (Color32)p).ToArray(); }
        public void SetPixels32(Color32[] c) { for (int i = 0; i < Math.Min(c.Length, pixels.Length); i++) pixels[i] = c[i]; }
        public void Apply() { }
    }

    /// <summary>Placeholder art: a blank sprite of a fixed size.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Sprite() : this(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(2, 2), 100) { }
        Sprite(Texture2D t, Rect r, Vector2 p, float ppu) { texture = t; rect = r; pivot = p; pixelsPerUnit = ppu; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(texture, rect, pivot, pixelsPerUnit); }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Font : Object { }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIElement : Behaviour { }
    public class GUIText : GUIElement
    {
        public string text { get; set; }
        public TextAnchor anchor { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public void Play() { }
        public void Stop() { }
    }

    public class WWW : IDisposable
    {
        /// <summary>
        /// Every request is done at once and carries an error, with empty text and a blank texture,
        /// unlike Unity, which fetches the URL.
        /// </summary>
        public WWW(string url) { this.url = url; error = "No network in the stand-in engine"; }
        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public string text { get { return ""; } }
        public Texture2D texture { get { return new Texture2D(4, 4); } }
        public AudioClip audioClip { get { return new AudioClip(); } }
        public AssetBundle assetBundle { get { return null; } }
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get; set; }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;
        public float gravityScale { get; set; } = 1;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal abstract bool Contains(Vector2 local);
        internal abstract IEnumerable<Vector2> Outline();

        public bool OverlapPoint(Vector2 point)
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            return Contains((Vector2)transform.InverseTransformPoint(point) - offset);
        }

        /// <summary>World bounds: min and max corners.</summary>
        internal Rect Bounds()
        {
            var pts = Outline().Select(p => (Vector2)transform.TransformPoint(p + offset)).ToList();
            float x0 = pts.Min(p => p.x), y0 = pts.Min(p => p.y);
            return new Rect(x0, y0, pts.Max(p => p.x) - x0, pts.Max(p => p.y) - y0);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override bool Contains(Vector2 p) { return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2; }
        internal override IEnumerable<Vector2> Outline()
        {
            Vector2 h = size / 2;
            return new[] { -h, h, new Vector2(h.x, -h.y), new Vector2(-h.x, h.y) };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override bool Contains(Vector2 p) { return p.magnitude <= radius; }
        internal override IEnumerable<Vector2> Outline()
        {
            return new[] { new Vector2(-radius, -radius), new Vector2(radius, radius), new Vector2(radius, -radius), new Vector2(-radius, radius) };
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0, 0.5f) };
        internal override bool Contains(Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > p.y) != (points[j].y > p.y) && p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            return inside;
        }
        internal override IEnumerable<Vector2> Outline() { return points; }
    }

    /// <summary>The 2D physics step: moves rigidbodies and sends enter messages to newly touching colliders.</summary>
    static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { touching.Clear(); }

        internal static void Step(float dt)
        {
            if (dt <= 0) return;
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body.isKinematic) continue;
                body.velocity += gravity * body.gravityScale * dt;
                body.velocity *= Mathf.Clamp01(1 - body.drag * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var bounds = colliders.Select(c => c.Bounds()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j]) continue;
                    Rect ra = bounds[i], rb = bounds[j];
                    // Touching is judged only by world bounding rectangles, not the real shapes,
                    // and no bodies are pushed apart, unlike Unity's solver.
                    if (ra.x > rb.xMax || rb.x > ra.xMax || ra.y > rb.yMax || rb.y > ra.yMax) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger) { a.gameObject.SendMessage("OnTriggerEnter2D", b); b.gameObject.SendMessage("OnTriggerEnter2D", a); }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            // Pairs that stop touching just drop out of the set: no Stay or Exit messages are
            // sent, unlike Unity.
            touching = now;
        }
    }
}
