// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members that the game's scripts
// call, plus what a host needs to build a scene. No renderer and no physics engine: sounds, URLs and
// loaded levels are printed and recorded, and UnityEngine.SceneManagement.SceneHost runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : m_Name; }
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        /// <summary>A GameObject leaves the scene with its children.</summary>
        public static void Destroy(Object obj)
        {
            // Unity defers Destroy to the end of the frame. Here the object and its subtree count
            // as gone at once, so Find and the next physics pass skip them immediately.
            if (obj is GameObject go)
                foreach (Transform t in go.transform.Subtree()) t.gameObject.destroyed = true;
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return SceneHost.Components().OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneHost.objects.Add(this);
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes. Unity would also call OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Unity runs Awake on a script added to an active object during AddComponent. Here Awake
        /// waits for the next SceneHost.Step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name)
        {
            return SceneHost.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        /// <summary>Calls the method, whatever its visibility, on every script of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options argument is ignored. In Unity, RequireReceiver logs an error when no
            // script has the method.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                SceneHost.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;
        public static void print(object message) { Console.WriteLine(message); }
    }

    /// <summary>A child keeps its offset from its parent, so it follows the parent's moves.</summary>
    public class Transform : Component
    {
        Transform m_Parent;
        Vector3 m_Offset;
        readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Scale is only stored: unlike Unity, it changes neither child positions nor collider
        /// sizes.
        /// </summary>
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 p = position;
                m_Parent?.children.Remove(this);
                m_Parent = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_Offset : m_Parent.position + m_Offset; }
            set { m_Offset = m_Parent == null ? value : value - m_Parent.position; }
        }

        /// <summary>A direct child by name.</summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
        public Transform FindChild(string name) { return Find(name); }
        public void Translate(Vector3 translation) { position = position + translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        internal IEnumerable<Transform> Subtree() { return children.SelectMany(c => c.Subtree()).Prepend(this); }
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    /// <summary>A box of size on its object's position.</summary>
    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }

        internal bool Touches(Vector2 point, float radius)
        {
            Vector3 c = transform.position;
            float dx = Math.Max(Math.Abs(point.x - c.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - c.y) - size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;

        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity = velocity + force * (Time.deltaTime / mass);
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out float v) && v != 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>Plays nothing: prints and records the name of the sound's object.</summary>
    public class AudioSource : Component
    {
        public static readonly List<string> played = new List<string>();
        public void Play()
        {
            Console.WriteLine("sound " + name);
            played.Add(name);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return $"({x:0.##}, {y:0.##})"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        /// <summary>One fixed step of SceneHost.Step.</summary>
        public static float deltaTime = 0.02f;
        /// <summary>
        /// Changing this has no effect here, since deltaTime stays 0.02. In Unity, deltaTime scales
        /// with timeScale.
        /// </summary>
        public static float timeScale = 1;
    }

    /// <summary>Outside the editor, as on a device, unless the host sets isEditor.</summary>
    public static class Application
    {
        public static bool isEditor;
        public static string loadedLevelName;
        public static string openedURL;
        public static bool quitAsked;

        /// <summary>
        /// Only the name is recorded and printed. Unity would unload the current scene's objects,
        /// which here stay and keep running.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Console.WriteLine("level " + name);
            loadedLevelName = name;
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitAsked = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
            openedURL = url;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    /// <summary>The host sets the axes, buttons and keys; presses last one frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public enum KeyCode { Escape, LeftControl }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class WWW
    {
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        /// <summary>The colliders on the mask's layers that touch the circle.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return SceneHost.Components().OfType<Collider2D>()
                .Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Touches(point, radius)).ToArray();
        }
    }

    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }
}
