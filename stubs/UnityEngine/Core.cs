// Plain stand-in for the Unity engine (not Unity): objects, components, behaviours and the
// small value types, with only the members that the game's code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        private string name_;
        public virtual string name { get { return name_; } set { name_ = value; } }

        /// <summary>
        /// Unlike Unity, only a GameObject can be copied here (any other Object makes the cast
        /// null). The copy keeps the original's name without Unity's "(Clone)" suffix. Its
        /// components are new instances with default fields, not copies of the original's values.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject;
            return (T)(Object)GameObject.Clone(go, null);
        }

        public static T[] FindObjectsOfType<T>()
        {
            var list = new List<T>();
            foreach (var go in GameObject.All.ToArray())
            {
                if (go.activeInHierarchy) list.AddRange(go.Components.FindAll(c => c is T).ConvertAll(c => (T)(object)c));
            }
            return list.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> All = new List<GameObject>();
        internal List<Component> Components = new List<Component>();
        private bool active = true;
        private bool scene;
        public Transform transform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            this.scene = scene;
            if (scene) All.Add(this);
            // Every object here gets a RectTransform, whereas Unity gives a plain Transform to an
            // object made with new GameObject.
            transform = AddComponent<RectTransform>();
        }

        // A prefab's copy: the tree first, then its components, so that Awake sees the children.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { active = original.active };
            copy.transform.SetParent(parent);
            foreach (var child in original.transform.Children) Clone(child.gameObject, copy.transform);
            foreach (var c in original.Components) if (!(c is Transform)) copy.AddComponent(c.GetType());
            return copy;
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here; Unity also runs OnEnable, OnDisable and a first Awake when
        /// activation changes.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        /// <summary>
        /// The name is matched whole here, while Unity also reads a name with slashes as a path
        /// down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return All.Find(go => go.name == name && go.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Components.Add(c);
            // Awake runs here on every scene object even when it is inactive, whereas Unity waits
            // until the object is active.
            if (scene && c is MonoBehaviour) ((MonoBehaviour)c).Call("Awake");
            return c;
        }

        public T GetComponent<T>() { return (T)(object)Components.Find(c => c is T); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        private Transform parent_;
        internal List<Transform> Children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parent_; } set { SetParent(value); } }
        public int childCount { get { return Children.Count; } }
        public Transform GetChild(int index) { return Children[index]; }

        public void SetParent(Transform value)
        {
            if (parent_ != null) parent_.Children.Remove(this);
            parent_ = value;
            if (value != null) value.Children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            parent_.Children.Remove(this);
            parent_.Children.Insert(Math.Min(index, parent_.Children.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;
        internal List<Stack<IEnumerator>> Routines = new List<Stack<IEnumerator>>();

        private static Dictionary<string, System.Reflection.MethodInfo> methods = new Dictionary<string, System.Reflection.MethodInfo>();

        internal void Call(string method)
        {
            System.Reflection.MethodInfo info;
            string key = GetType().FullName + "." + method;
            if (!methods.TryGetValue(key, out info))
            {
                methods[key] = info = GetType().GetMethod(method, System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            }
            if (info != null) info.Invoke(this, null);
        }

        /// <summary>
        /// Returns nothing here, unlike Unity's Coroutine handle. The frame loop only pauses a
        /// routine on an inactive object, whereas Unity stops it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(routine);
            if (!Step(stack)) Routines.Add(stack);
        }

        // Runs the routine to its next wait; true once it has ended.
        internal static bool Step(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                var wait = stack.Peek().Current as WaitForSeconds;
                if (wait != null && wait.Until > Time.time) return false;
                if (!stack.Peek().MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                if (stack.Peek().Current is IEnumerator) stack.Push((IEnumerator)stack.Peek().Current);
                else return false;
            }
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float Until;
        /// <summary>
        /// The wait is measured from construction here, while Unity measures it from when the
        /// routine yields it.
        /// </summary>
        public WaitForSeconds(float seconds) { Until = Time.time + seconds; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return a + new Vector3(b.x - a.x, b.y - a.y, b.z - a.z) * t; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }
        public static implicit operator Vector4(Vector2 v) { return new Vector4(v.x, v.y, 0, 0); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color LerpUnclamped(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public struct Rect
    {
        public float width, height;
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// A fixed step here; in Unity deltaTime is measured each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, IPhonePlayer }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public static class Application
    {
        public static bool isEditor = true;
        public static bool isWebPlayer;
        public static bool isMobilePlatform;
        public static bool isConsolePlatform;
        public static string absoluteURL = "";
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "garden-player");
        public static string streamingAssetsPath = FindAssets();
        public static event Action quitting;

        // The folder Assets/StreamingAssets above the running program.
        static string FindAssets()
        {
            for (var dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            {
                if (Directory.Exists(Path.Combine(dir, "Assets/StreamingAssets"))) return Path.Combine(dir, "Assets/StreamingAssets");
            }
            return "Assets/StreamingAssets";
        }

        /// <summary>
        /// Only raises quitting here; Unity also ends the player outside the editor.
        /// </summary>
        public static void Quit()
        {
            if (quitting != null) quitting();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var cameras = Object.FindObjectsOfType<Camera>();
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        // A camera at the origin that looks straight on, one unit a pixel.
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Material : Object
    {
        private Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();
        public void SetFloat(string key, float value) { values[key] = new Vector4(value, 0, 0, 0); }
        public void SetVector(string key, Vector4 value) { values[key] = value; }
        public float GetFloat(string key) { return values[key].x; }
        public Vector4 GetVector(string key) { return values[key]; }
    }

    public class Sprite : Object
    {
        public Rect rect;
    }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Font : Object
    {
        /// <summary>
        /// The size is ignored here.
        /// </summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { name = fontname }; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Material material = new Material();
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
    }

    public class Animator : Behaviour
    {
        public string trigger;
        /// <summary>
        /// Only the name is kept here; no animation state changes as it would in Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) { trigger = name; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    // The speaker's stand-in: what can be heard is written on standard output.
    public class AudioSource : Behaviour
    {
        private float volume_ = 1;
        private bool mute_, playing, audible;
        public AudioClip clip;
        public bool isPlaying { get { return playing; } }
        public float volume { get { return volume_; } set { volume_ = value; Speak(); } }
        public bool mute { get { return mute_; } set { mute_ = value; Speak(); } }
        public void Play() { playing = true; Speak(); }
        public void Stop() { playing = false; Speak(); }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute_ && volume_ > 0) Console.WriteLine("sound: " + clip.name);
        }

        void Speak()
        {
            bool now = playing && !mute_ && volume_ > 0;
            if (now != audible) Console.WriteLine("music: " + name + (now ? " on" : " off"));
            audible = now;
        }
    }
}
