// Stand-in for Unity's UnityEngine core types: a plain engine substitute, not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;
        internal readonly long serial = Engine.NextSerial();

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return serial.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is never passed on here, so the copy does not take it; Unity's
            // overload applies the given rotation to the new object.
            return Engine.Instantiate(original, position, true);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original, default(Vector3), false);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Destroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in Engine.ActiveObjects())
            {
                if (g is T self)
                {
                    return self;
                }
                foreach (Component c in g.components)
                {
                    if (c is T found)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        private string tagValue = "Untagged";

        public GameObject(string name) : this(name, false, true)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, components != null && components.Contains(typeof(RectTransform)), true)
        {
            foreach (Type t in components ?? Type.EmptyTypes)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        internal GameObject(string name, bool rect, bool register)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            if (register)
            {
                Engine.roots.Add(this);
                Engine.sceneVersion++;
            }
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => selfActive;

        public bool activeInHierarchy =>
            !destroyed && selfActive && (transform.parentT == null || transform.parentT.go.activeInHierarchy);

        public string tag
        {
            get { return tagValue; }
            // Any string is accepted in this stub; Unity throws when the tag is not defined in the
            // project's tag list.
            set { tagValue = value; }
        }

        public void SetActive(bool value)
        {
            if (destroyed || selfActive == value)
            {
                return;
            }
            selfActive = value;
            Engine.sceneVersion++;
            Engine.ReconcileTree(this);
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)Find(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // The walk checks every parent whether it is active or not; Unity's
            // GetComponentInParent without includeInactive returns components only from active
            // GameObjects.
            for (Transform t = transform; t != null; t = t.parentT)
            {
                Component c = t.go.Find(typeof(T));
                if (c != null)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                throw new ArgumentException("A GameObject has exactly one Transform.");
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.sceneVersion++;
            Engine.Reconcile(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set
            {
                if (go != null)
                {
                    go.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return go == null ? default(T) : go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go == null ? new T[0] : go.GetComponents<T>();
        }

        public T GetComponentInParent<T>()
        {
            return go == null ? default(T) : go.GetComponentInParent<T>();
        }

        // Instantiate: copies the game script's public fields (references remapped by the caller's map);
        // the stand-in's own components override it to copy their state.
        internal virtual void CopyState(Component source, Func<object, object> remap)
        {
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.DeclaringType.Assembly != typeof(Component).Assembly && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                    && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(this, remap(f.GetValue(source)));
                }
            }
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool enableCalled;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                Engine.sceneVersion++;
                Engine.Reconcile(this);
            }
        }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            base.CopyState(source, remap);
            isEnabled = ((Behaviour)source).isEnabled;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            // The world position here is only the sum of local positions up the parent chain;
            // Unity also applies each parent's rotation and scale.
            get { return parentT == null ? local : parentT.position + local; }
            set { local = parentT == null ? value : value - parentT.position; }
        }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles { get; set; }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds: " + name + " has " + children.Count + " children, asked for " + index + ".");
            }
            return children[index];
        }

        public void SetParent(Transform p)
        {
            Engine.Reparent(this, p);
        }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            Transform t = (Transform)source;
            local = t.local;
            localScale = t.localScale;
            localEulerAngles = t.localEulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition { get; set; }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            base.CopyState(source, remap);
            anchoredPosition = ((RectTransform)source).anchoredPosition;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y;
            return dx * dx + dy * dy < 1e-10f;
        }

        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override bool Equals(object other) => other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        public static Color white => new Color(1, 1, 1, 1);

        public static bool operator ==(Color x, Color y)
        {
            float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
            return dr * dr + dg * dg + db * db + da * da < 1e-10f;
        }

        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
    }

    public static class Screen
    {
        public static int width => Driver.ScreenWidth;
        public static int height => Driver.ScreenHeight;
    }

    public enum KeyCode
    {
        None,
        Escape,
        Home,
        Menu,
        Space,
        Return
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mousePosition;

        /// <summary>
        /// Only button 0 ever reports a press or release in this stub; Unity also reports buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.downThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.upThisFrame;
        public static bool GetKeyDown(KeyCode key) => Engine.downKeys.Contains(key);
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.ActiveObjects())
                {
                    Camera cam = g.tag == "MainCamera" ? g.GetComponent<Camera>() : null;
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        // World units per screen pixel, the same on both axes.
        internal float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float k = UnitsPerPixel;
            // The input z is ignored and the result keeps the camera's z; Unity's orthographic
            // camera places the point position.z units in front of the camera, and it also applies
            // the camera's rotation.
            return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray always points along +z here; Unity aims it along the camera's forward
            // direction.
            return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1));
        }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            base.CopyState(source, remap);
            orthographicSize = ((Camera)source).orthographicSize;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public int sortingOrder { get; set; }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            SpriteRenderer s = (SpriteRenderer)source;
            sprite = s.sprite;
            color = s.color;
            sortingOrder = s.sortingOrder;
        }
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            // The name is only appended to a list that any caller can read, and no animation state
            // changes; Unity sets the trigger parameter on the animator controller.
            triggers.Add(name);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public AudioClip lastPlayed { get; set; }

        public void Play()
        {
            // No sound is produced: the clip is only recorded in lastPlayed, a property that
            // Unity's AudioSource does not have.
            lastPlayed = clip;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            base.CopyState(source, remap);
            clip = ((AudioSource)source).clip;
        }
    }

    public class GUIText : Behaviour
    {
        public int fontSize { get; set; }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            base.CopyState(source, remap);
            fontSize = ((GUIText)source).fontSize;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.Ordinal);

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        // The host writes the values to its file when it ends (Driver.SavePrefs).
        public static void Save()
        {
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.Ordinal);
        private static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };

        private static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            return Asset(Path.Combine(Folder, path + ".json"));
        }

        public static T Load<T>(string path) where T : Object
        {
            // Only .json files become TextAssets and only .png, .jpg and .jpeg files become
            // Sprites in this stub; Unity also loads other text extensions and many other asset
            // types.
            IEnumerable<string> candidates = new[] { ".json" }.Concat(imageExtensions).Select(e => Path.Combine(Folder, path + e));
            return candidates.Select(Asset).OfType<T>().FirstOrDefault();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Folder, path);
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Asset).OfType<T>().ToArray();
        }

        // One asset object per file, so repeated loads give the same object, as in Unity.
        private static Object Asset(string file)
        {
            if (loaded.TryGetValue(file, out Object asset))
            {
                return asset;
            }
            if (!File.Exists(file))
            {
                return null;
            }
            string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
            asset = ext == ".json" ? new TextAsset(name, File.ReadAllText(file))
                : imageExtensions.Contains(ext) ? new Sprite(name) : null;
            if (asset != null)
            {
                loaded[file] = asset;
            }
            return asset;
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        WindowsPlayer,
        LinuxPlayer,
        IPhonePlayer,
        Android
    }

    public enum SystemLanguage
    {
        English,
        Vietnamese,
        Chinese,
        French,
        German,
        Japanese,
        Korean,
        Spanish,
        Unknown
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// The platform is always Android here, whatever the host runs on; Unity reports the real
        /// platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => Driver.Language;
        /// <summary>
        /// The network is always reported as unreachable in this stub; Unity reports the device's
        /// actual state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;

        public static void Quit()
        {
            Driver.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine("[Log] " + (message ?? "Null"));
        public static void LogWarning(object message) => Console.Error.WriteLine("[Warning] " + (message ?? "Null"));
        public static void LogError(object message) => Console.Error.WriteLine("[Error] " + (message ?? "Null"));
        public static void LogException(Exception exception) => Console.Error.WriteLine("[Exception] " + exception);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
