// Stand-in for the rest of the Unity engine that the game calls (not to be had here): maths, touch
// input, a top-down camera, box physics, audio that prints instead of sounding, the app's settings,
// saved prefs, resources, scenes, and the UI and event-system types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 one => new Vector3(1, 1, 1);
        public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    /// <summary>Kept as Euler angles: enough for the game's turns about Y.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        static float Wrap(float angle) => (angle % 360 + 360) % 360;
        public static Quaternion Euler(Vector3 angles) => new Quaternion { eulerAngles = new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        internal static readonly System.Random source = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>This frame's touches, set by the host.</summary>
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    /// <summary>An orthographic camera looking straight down on a 1080x1920 portrait screen, origin bottom-left.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Object.FindObjectOfType<Camera>();

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float s = 2 * orthographicSize / 1920;
            var c = transform.position;
            return new Ray { origin = new Vector3(c.x + (pos.x - 540) * s, c.y, c.z + (pos.y - 960) * s), direction = new Vector3(0, -1, 0) };
        }
    }

    public enum RigidbodyConstraints { None, FreezeRotation, FreezeAll }

    /// <summary>No gravity here: a body stays where it is put.</summary>
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    /// <summary>A box at transform.position, sized by localScale.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position, sa = transform.localScale, sb = other.transform.localScale;
            return Math.Abs(a.x - b.x) * 2 < sa.x + sb.x && Math.Abs(a.y - b.y) * 2 < sa.y + sb.y && Math.Abs(a.z - b.z) * 2 < sa.z + sb.z;
        }
    }

    public class BoxCollider : Collider { }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders() => Engine.OnActiveObjects<Collider>().Where(c => c.enabled).ToList();

        /// <summary>The ray goes down: it hits the highest solid box top below its origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            var hit = default(RaycastHit);
            var o = ray.origin;
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                Vector3 p = c.transform.position, s = c.transform.localScale;
                float top = p.y + s.y / 2;
                if (Math.Abs(o.x - p.x) * 2 <= s.x && Math.Abs(o.z - p.z) * 2 <= s.z && top < o.y && (hit.transform == null || top > hit.point.y))
                    hit = new RaycastHit { point = new Vector3(o.x, top, o.z), transform = c.transform };
            }
            hitInfo = hit;
            return hit.transform != null;
        }

        /// <summary>A body with a Rigidbody that starts to overlap a trigger sends OnTriggerEnter to the trigger's object.</summary>
        internal static void Step()
        {
            var colliders = Colliders();
            var now = (from t in colliders where t.isTrigger
                       from b in colliders where b != t && b.GetComponent<Rigidbody>() != null && b.Overlaps(t)
                       select (t, b)).ToHashSet();
            foreach (var (trigger, body) in now.Except(overlapping))
                foreach (var receiver in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (!receiver.destroyed) receiver.Send("OnTriggerEnter", body);
            overlapping = now;
        }
    }

    public class Texture2D : Object { }

    public class Material : Object
    {
        public Texture2D mainTexture;
        public Color color;
        // The game only sets _Color, the main colour.
        public void SetColor(string name, Color value) => color = value;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        float speed, rate;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public MainModule main => new MainModule { system = this };
        public EmissionModule emission => new EmissionModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;
            public float startSpeed { get => system.speed; set => system.speed = value; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public float rateOverTime { get => system.rate; set => system.rate = value; }
        }
    }

    public class AudioClip : Object { }

    /// <summary>No sound device here: each call prints one line naming the clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() => Console.WriteLine("[audio] play " + clip?.name);
        public void Pause() => Console.WriteLine("[audio] pause " + clip?.name);
        public void UnPause() => Console.WriteLine("[audio] unpause " + clip?.name);
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public static class Application
    {
        /// <summary>The app's bundle id, set by the host as a build's settings would.</summary>
        public static string identifier { get; set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture.Name;
                return culture == "zh-CN" || culture.StartsWith("zh-Hans") ? SystemLanguage.ChineseSimplified
                    : culture == "zh-TW" || culture.StartsWith("zh-Hant") ? SystemLanguage.ChineseTraditional
                    : culture.StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
            }
        }

        public static void Quit()
        {
            Console.WriteLine("[app] quit");
            Host.quit = true;
        }
    }

    /// <summary>Kept as key=value lines in a file beside the build, so a saved level outlives the run.</summary>
    public static class PlayerPrefs
    {
        internal static string file => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Loads from the Resources folder of the build output: a .prefab is a GameObject, a .wav an AudioClip.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var name = Path.GetFileName(path);
            if (File.Exists(file + ".wav")) return new AudioClip { name = name };
            if (!File.Exists(file + ".prefab")) return null;
            var asset = new GameObject(name);
            Engine.objects.Remove(asset); // an asset, not an object of the scene
            return asset;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<Action> builders = new List<Action>();
        static int active;

        public static int sceneCountInBuildSettings => builders.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine($"[scene] load {sceneBuildIndex}");
            foreach (var root in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(root);
            active = sceneBuildIndex;
            builders[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        // Touches arrive here as screen coordinates and never over UI; UI is pressed by name (Host.Press).
        public bool IsPointerOverGameObject(int pointerId) => false;
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }
}
