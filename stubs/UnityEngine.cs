// Stand-in for the Unity engine's scripting API (namespace UnityEngine): only the members that src/
// and the example call, plus Engine, the frame loop that the example drives. Nothing is rendered
// and no sound is heard: a source that plays prints the clip's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original, Transform parent = null) { return Engine.Clone(original, parent); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { Engine.Later(() => Engine.Kill(obj as GameObject)); }

        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; }

        public GameObject(string name = "GameObject", bool active = true)
        {
            this.name = name;
            activeSelf = active;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)Engine.Add(this, typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Depth first, self included, inactive children left out.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (found != null) break;
                if (child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.GetComponentInParent<T>() : found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parent != null) parent.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
            Engine.Refresh(gameObject);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1),
            up = new Vector3(0, 1, 0), forward = new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }
        public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            return Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static readonly Color white = new Color(1, 1, 1), red = new Color(1, 0, 0), green = new Color(0, 1, 0);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // The int form excludes max, the float form does not.
        public static int Range(int min, int max) { return max > min ? min + generator.Next(max - min) : min; }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), angle = Range(0f, 2 * (float)Math.PI), r = (float)Math.Sqrt(1 - z * z);
                return new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        // Set by the environment variable COMPANY_NAME; Unity's default when it is unset.
        public static string companyName { get { return Environment.GetEnvironmentVariable("COMPANY_NAME") ?? "DefaultCompany"; } }
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    public static class Resources
    {
        // One object for each file under Resources/path beside the program, named by the file
        // without its extension.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f).Select(f =>
            {
                T asset = Activator.CreateInstance<T>();
                asset.name = Path.GetFileNameWithoutExtension(f);
                return asset;
            }).ToArray();
        }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true, loop;
        public float volume = 1, spatialBlend, minDistance = 1, maxDistance = 500;
        public AudioRolloffMode rolloffMode;
        public AudioClip clip;
        bool playing;
        int startFrame;

        // The placeholder clips have no length: a looping source plays until stopped, a one-shot
        // keeps its source busy for the frame that it starts in.
        public bool isPlaying { get { return playing && (loop || startFrame == Time.frameCount); } }

        public void Play() { PlayOneShot(clip, volume); }
        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip shot, float volumeScale)
        {
            playing = true;
            startFrame = Time.frameCount;
            Console.WriteLine("Sound: " + shot.name);
        }

        public static void PlayClipAtPoint(AudioClip shot, Vector3 position, float volume)
        {
            Console.WriteLine("Sound: " + shot.name + " at " + position);
        }
    }

    public class Animator : Behaviour
    {
        // The state that Play was last given: the example reads it to tell an open panel.
        public string state;
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void Play(string stateName) { state = stateName; }
        public void SetFloat(string parameter, float value) { parameters[parameter] = value; }
        public void SetInteger(string parameter, int value) { parameters[parameter] = value; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // Nearest sphere that the ray enters within maxDistance; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            Vector3 dir = direction.normalized;
            foreach (var sphere in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<SphereCollider>())
            {
                Vector3 to = sphere.transform.position - origin;
                float along = Vector3.Dot(to, dir), r2 = sphere.radius * sphere.radius, off2 = Vector3.Dot(to, to) - along * along;
                if (Vector3.Dot(to, to) <= r2 || along < 0 || off2 > r2) continue;
                float distance = along - (float)Math.Sqrt(r2 - off2);
                if (distance <= hitInfo.distance) hitInfo = new RaycastHit { collider = sphere, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    /// <summary>
    /// The host's side of the engine: the scene's objects, the frame loop, activation, Instantiate,
    /// Destroy and coroutines.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 32;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        public static void Later(Action action) { endOfFrame.Add(action); }

        // One frame: Start for new behaviours, the host's input, Update, coroutines, Start for what
        // they made, then what waits for the frame's end.
        public static void Frame(Action input = null)
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            StartNew();
            if (input != null) input();
            foreach (var b in Behaviours().Where(b => b.started).ToList())
            {
                if (b.live && b.enabled) Send(b, "Update");
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner.live) routines.Remove(r);
                else if (Time.frameCount > r.frame && Time.time >= r.until) Resume(r);
            }
            StartNew();
            var actions = endOfFrame.ToList();
            endOfFrame.Clear();
            actions.ForEach(a => a());
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>();
        }

        static void StartNew()
        {
            foreach (var b in Behaviours().Where(b => b.live && b.enabled && !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        // Destroys every object that DontDestroyOnLoad has not kept.
        public static void UnloadScene()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) Kill(o);
        }

        internal static void Kill(GameObject go)
        {
            if (go == null) return;
            var all = Subtree(go).ToList();
            foreach (var o in all)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            Refresh(go);
            foreach (var o in all) objects.Remove(o);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => Subtree(c.gameObject)));
        }

        // Awake on the first activation, OnEnable on each, OnDisable on deactivation and destruction.
        internal static void Refresh(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !b.live)
                {
                    b.live = true;
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    Send(b, "OnEnable");
                }
                else if (!active && b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        static void Send(MonoBehaviour target, string message)
        {
            string key = target.GetType().FullName + "." + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (var t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            if (method != null) ((Action)method.CreateDelegate(typeof(Action), target))();
        }

        internal static Component Add(GameObject go, Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = go;
            // As Unity's serializer does: a serialized string or array is never null.
            foreach (var f in Serialized(type).Where(f => f.GetValue(component) == null))
            {
                if (f.FieldType == typeof(string)) f.SetValue(component, "");
                else if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            go.components.Add(component);
            Refresh(go);
            return component;
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (var t = type; t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly &&
                        (ft.IsValueType || ft == typeof(string) || ft.IsArray || typeof(Object).IsAssignableFrom(ft))) yield return f;
                }
            }
        }

        // Copies the object with its children; references into the copied hierarchy point at the copies.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (var f in Serialized(pair.Key.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
            copy.transform.SetParent(parent, false);
            copy.SetActive(true);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in original.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            Object mapped;
            return value is Object && map.TryGetValue((Object)value, out mapped) ? mapped : value;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds that much game time.
        static void Resume(Routine r)
        {
            r.frame = Time.frameCount;
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            var wait = r.body.Current as WaitForSeconds;
            r.until = Time.time + (wait == null ? 0 : wait.seconds);
        }
    }
}
