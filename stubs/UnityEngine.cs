// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems); not Unity's code.
// It holds the members that the game's scripts call, written from their callers, and Engine, the host's
// side: one static scene of objects and a frame loop run in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float sqrMagnitude => x * x + y * y + z * z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        // Unity's == is approximate: a squared distance under 1e-10.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float len = (float)Math.Sqrt(axis.sqrMagnitude), h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h) / len;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }
        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, new Vector3(0, 0, 1));
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so every run repeats the same numbers, unlike Unity, which seeds its
        /// generator differently each run.
        /// </summary>
        static System.Random rng = new System.Random(0);
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
        /// <summary>
        /// Never gives max in this stub, whereas Unity's float Range can return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; }

    public static class Input
    {
        internal static bool tap;
        public static bool GetMouseButtonDown(int button) => button == 0 && tap;
        /// <summary>
        /// No touch ever exists in this stub, so a tap arrives only through GetMouseButtonDown;
        /// Unity reports the real touches.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class GUILayout
    {
        public static void Label(string text) => Console.WriteLine(text);
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, unlike Unity, which reports the platform the game runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public class Object
    {
        public virtual string name { get; set; }
        public override string ToString() => name;

        // Copies the original's whole object tree with its components; the copy joins the scene.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = src.Copy();
            copy.name = src.name + "(Clone)";
            copy.transform.Place(parent, position, rotation);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[src.components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// Takes effect at once in this stub, and OnDestroy is never sent, nor OnDisable for a lone
        /// component; Unity destroys at the end of the frame and sends both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component c) { c.gameObject.components.Remove(c); return; }
            var go = (GameObject)obj;
            if (go.destroyed) return;
            Engine.Change(go, () => go.transform.Detach());
            foreach (var g in Engine.Tree(go)) g.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene, destroyed;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            this.inScene = inScene;
            if (inScene) Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value) Engine.Change(this, () => active = value);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.Serialize(c);
            if (activeInHierarchy && c is MonoBehaviour m) Engine.Enable(m);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        // The root first, then its active children and theirs.
        public T[] GetComponentsInChildren<T>() => Active(this).SelectMany(g => g.components.OfType<T>()).ToArray();
        static IEnumerable<GameObject> Active(GameObject go) =>
            new[] { go }.Concat(go.transform.children.Where(c => c.gameObject.active).SelectMany(c => Active(c.gameObject)));
        public static GameObject Find(string name) => Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal GameObject Copy()
        {
            var copy = new GameObject(name, false) { tag = tag, active = active };
            var t = transform;
            copy.transform.localPosition = t.localPosition;
            copy.transform.localRotation = t.localRotation;
            copy.transform.localScale = t.localScale;
            foreach (var c in components.Skip(1))
            {
                var cc = c.Copy();
                cc.go = copy;
                copy.components.Add(cc);
            }
            foreach (var child in t.children) child.gameObject.Copy().transform.Attach(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
        internal virtual void Tick() { }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = false;
            return c;
        }
        // Invoke runs on scaled time, as Unity's does.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(p => p.target == this && p.method == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(p => p.target == this && p.method == methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition) + parentT.position;
            set
            {
                if (parentT == null) { localPosition = value; return; }
                var s = parentT.lossyScale;
                localPosition = Vector3.Scale(new Vector3(1 / s.x, 1 / s.y, 1 / s.z), Quaternion.Inverse(parentT.rotation) * (value - parentT.position));
            }
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // "a/b" is a path of child names; inactive children are found too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // As Unity's parent setter: the world position and rotation stay.
        public void SetParent(Transform p)
        {
            var pos = position;
            var rot = rotation;
            Engine.Change(go, () => { Detach(); Attach(p); });
            position = pos;
            rotation = rot;
        }

        internal void Place(Transform p, Vector3 pos, Quaternion rot)
        {
            Engine.Change(go, () => { Attach(p); position = pos; rotation = rot; });
        }

        internal void Detach()
        {
            if (parentT != null) parentT.children.Remove(this);
            else Engine.roots.Remove(go);
            parentT = null;
            go.inScene = false;
        }

        internal void Attach(Transform p)
        {
            parentT = p;
            if (p != null) p.children.Add(this);
            else { Engine.roots.Add(go); go.inScene = true; }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    // States are named; a trigger moves to the state of its name, unless the current state is an
    // end state that no transition leaves (Play still does). An event calls a method of the
    // object's scripts once its state has played for the event's time, as an animation event does.
    public class Animator : Component
    {
        public float speed = 1;
        public List<(string state, float time, string method)> events = new List<(string, float, string)>();
        public List<string> endStates = new List<string>();
        string state = "";
        float stateTime;
        public void Play(string stateName)
        {
            if (state == stateName) return;
            state = stateName;
            stateTime = 0;
        }
        public void SetTrigger(string name)
        {
            if (!endStates.Contains(state)) Play(name);
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
        internal override void Tick()
        {
            float before = stateTime;
            stateTime += Time.deltaTime * speed;
            foreach (var e in events.Where(e => e.state == state && before < e.time && stateTime >= e.time).ToList())
                Engine.Send(go, e.method);
        }
    }

    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class AudioSource : Component
    {
        // The stand-in's record of what it played.
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public enum RigidbodyConstraints { None, FreezeRotation, FreezeAll }

    // No physics runs: the fields are kept for the scripts that set them.
    public class Rigidbody : Component
    {
        /// <summary>
        /// Unlike Unity's defaults (not kinematic, with gravity, no constraints), this stub starts
        /// kinematic, gravity-free and fully frozen.
        /// </summary>
        public bool isKinematic = true, useGravity;
        public RigidbodyConstraints constraints = RigidbodyConstraints.FreezeAll;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// A zero-sized box at the object's position in this stub; Unity gives the real extent of
        /// the collider.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    // Bounds are an axis-aligned box from the object's position and scale; rotation is left out.
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var sz = Vector3.Scale(s, size);
                return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Math.Abs(sz.x), Math.Abs(sz.y), Math.Abs(sz.z)));
            }
        }
    }

    public class Material { public Color color = Color.white; }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
        internal override Component Copy()
        {
            var c = (MeshRenderer)base.Copy();
            c.material = new Material { color = material.color };
            return c;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// The flag stays set until Stop; Unity's isPlaying also turns false once a non-looping
        /// system finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Component
    {
        public static Camera main => Engine.All().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    // Kept in PlayerPrefs.txt in the working folder: read on first use, written by Save, as Unity
    // writes them on Save and when the program quits.
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var f in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                        prefs[f[0]] = f[1] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture)
                            : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
                return prefs;
            }
        }
        static T Get<T>(string key, T defaultValue) => Prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        static void Set(string key, object value) => Prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() => Prefs.Clear();
        public static void Save() => System.IO.File.WriteAllLines(File, Prefs.Select(p =>
            p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    // The host's side of the stand-in: the scene, its frames and its GUI pass.
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static double time;
        public const float FrameTime = 1f / 60;

        public static IEnumerable<GameObject> Roots => roots;

        public static void Reset()
        {
            roots.Clear();
            invokes.Clear();
            touching.Clear();
            time = 0;
            Time.timeScale = 1;
            Random.InitState(0);
            DG.Tweening.DOTween.tweens.Clear();
            DarkTonic.CoreGameKit.PoolBoss.pools.Clear();
        }

        // Takes an object out of the running scene: a prefab, whose scripts never run.
        public static GameObject Prefab(GameObject go)
        {
            go.transform.Detach();
            return go;
        }

        // A tap on the game for the next frame; overUI marks it as over a UI element.
        public static void Tap(bool overUI)
        {
            Input.tap = true;
            EventSystems.EventSystem.current.over = overUI;
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            var scripts = Scripts().ToList();
            foreach (var m in scripts.Where(m => !m.started && m.go.activeInHierarchy))
            {
                m.started = true;
                Call(m, "Start");
            }
            foreach (var m in scripts.Where(m => m.started && m.go.activeInHierarchy && m.go.components.Contains(m))) Call(m, "Update");
            foreach (var c in All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList()) c.Tick();
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            foreach (var p in invokes.Where(p => p.due <= time).ToList())
            {
                invokes.Remove(p);
                if (!p.target.go.destroyed) Call(p.target, p.method);
            }
            Triggers();
            Input.tap = false;
            EventSystems.EventSystem.current.over = false;
        }

        public static void Gui()
        {
            foreach (var m in Scripts().ToList()) Call(m, "OnGUI");
        }

        // OnTriggerEnter once when two colliders, one a trigger, begin to overlap.
        static void Triggers()
        {
            var cols = All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var enter = new List<(Collider a, Collider b)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Unity sends trigger messages only when one of the pair has a Rigidbody, and
                    // also sends OnTriggerStay and OnTriggerExit; this stub needs no Rigidbody and
                    // sends only OnTriggerEnter.
                    if ((!a.isTrigger && !b.isTrigger) || !Overlap(a.bounds, b.bounds)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) enter.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in enter)
            {
                if (a.go.activeInHierarchy) Send(a.go, "OnTriggerEnter", b);
                if (b.go.activeInHierarchy) Send(b.go, "OnTriggerEnter", a);
            }
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        public static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        public static IEnumerable<GameObject> All() => roots.ToList().SelectMany(Tree);
        static IEnumerable<MonoBehaviour> Scripts() =>
            All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());

        // Runs a change to the tree, then Awake, OnEnable and OnDisable for what it activated or deactivated.
        internal static void Change(GameObject go, Action change)
        {
            var before = Tree(go).Select(g => (g, g.activeInHierarchy)).ToList();
            change();
            foreach (var (g, was) in before)
            {
                bool now = g.activeInHierarchy;
                if (now == was) continue;
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                    if (now) Enable(m); else Call(m, "OnDisable");
            }
        }

        internal static void Enable(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            Call(m, "OnEnable");
        }

        public static void Send(GameObject go, string method, params object[] args)
        {
            foreach (var m in go.components.OfType<MonoBehaviour>().ToList()) Call(m, method, args);
        }

        static void Call(MonoBehaviour m, string method, params object[] args)
        {
            var mi = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { mi?.Invoke(m, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        // Unity's serializer fills a script's null [Serializable] objects, lists and array elements.
        internal static void Serialize(Component c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var t = f.FieldType;
                if (t.IsArray && Serializable(t.GetElementType()) && f.GetValue(c) is Array a)
                {
                    for (int i = 0; i < a.Length; i++) a.SetValue(a.GetValue(i) ?? Activator.CreateInstance(t.GetElementType()), i);
                }
                else if (Serializable(t) && f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static bool Serializable(Type t) => t.IsClass && !t.IsArray && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// Always an instance here, unlike Unity, which gives null when the scene holds no
        /// EventSystem.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        internal bool over;
        // True for a tap that the host marked as over a UI element.
        public bool IsPointerOverGameObject() => over;
    }
}
