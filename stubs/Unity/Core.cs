// Stand-in for the Unity engine (UnityEngine), which can't be had here. Not the engine: only the
// object model, life cycle, coroutines and scene loading that the scripts call, plus Engine, the host
// side that example/ and tests/ use to register scenes and prefabs, step frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        /// <summary>
        /// No component ever sets this field, so a component's name stays null here, whereas in
        /// Unity a component's name is its GameObject's name.
        /// </summary>
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        /// <summary>
        /// The rotation argument is dropped, so a clone keeps the original's euler angles; Unity
        /// applies the given rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position);
        public static void Destroy(Object obj) => Engine.pendingDestroy.Add(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => !c.destroyed);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, kept, asset;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is ever sent here, by this or by changing enabled, while Unity
        /// sends both. Turning an object on only gives Awake to behaviours in its tree that have
        /// not had it yet.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// Matches the whole name only, among active non-prefab objects, whereas Unity's Find also
        /// accepts a slash path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : go;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// World position is the parent's position plus localPosition, with no parent rotation or
        /// scale applied, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Moves along world axes whatever the rotation, whereas Unity's Translate defaults to the
        /// object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
        /// <summary>
        /// relativeTo is ignored, and the angles are simply added per axis and taken modulo 360.
        /// Unity composes the rotation instead.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) =>
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360f, (eulerAngles.y + yAngle) % 360f, (eulerAngles.z + zAngle) % 360f);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int steppedFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var method = Engine.Method(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) =>
            Engine.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>The host side: what Unity's player loop and editor do for the scripts.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static bool building;
        static string pendingScene;
        internal static double time;
        internal static System.Random random;

        public static readonly List<string> Logs = new List<string>();
        public static Action<string> OnLog;
        public static int Frame { get; private set; }
        public static string Scene { get; private set; }

        public static void Reset(int seed)
        {
            foreach (var g in objects) Kill(g);
            objects.Clear(); coroutines.Clear(); pendingDestroy.Clear(); scenes.Clear(); resources.Clear();
            touching.Clear(); Logs.Clear(); PlayerPrefs.values.Clear(); Input.Clear();
            pendingScene = Scene = null; Frame = 0; time = 0; Time.timeScale = 1f;
            random = new System.Random(seed);
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            FB.IsInitialized = false; FB.Activated = false;
            OneSignal.AppId = OneSignal.ProjectNumber = null; OneSignal.Handler = null;
        }

        public static void Log(string line)
        {
            Logs.Add(line);
            OnLog?.Invoke(line);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterResource(string path, GameObject prefab)
        {
            MarkAsset(prefab);
            resources[path] = prefab;
        }

        /// <summary>Builds a prefab: it and its children get no messages, are not found and survive loads.</summary>
        public static GameObject Prefab(Func<GameObject> make)
        {
            building = true;
            try { return MarkAsset(make()); } finally { building = false; }
        }

        static GameObject MarkAsset(GameObject prefab)
        {
            foreach (var g in Tree(prefab)) g.asset = true;
            return prefab;
        }

        internal static GameObject Resource(string path) => resources.TryGetValue(path, out var g) ? g : null;

        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.asset && g.activeInHierarchy);
        public static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.asset && !g.destroyed);

        internal static void RequestLoad(string name) => pendingScene = name;

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (var g in objects.Where(g => !g.asset && !Root(g).kept).ToList()) Kill(g);
            objects.RemoveAll(g => g.destroyed);
            Scene = name;
            Log("scene " + name);
            building = true;
            try { build(); } finally { building = false; }
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Wake(g);
            FlushDestroys();
        }

        public static void Press(KeyCode key) => Input.Press(key);
        public static void Release(KeyCode key) => Input.Release(key);

        /// <summary>One frame: Start, Update, coroutines, triggers, destroys, scene load, time.</summary>
        public static void Step()
        {
            // FixedUpdate and LateUpdate are never sent, and trigger messages come after Update
            // and coroutines. Unity runs FixedUpdate and its physics trigger callbacks before
            // Update.
            Frame++;
            foreach (var b in Behaviours().Where(b => b.awoken && !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started).ToList())
                if (Running(b)) Send(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (!Running(c.owner, false)) coroutines.Remove(c);
                else if (c.steppedFrame < Frame && time >= c.resumeAt - 1e-6) Advance(c);
            }
            Triggers();
            FlushDestroys();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            Input.EndFrame();
            time += Time.deltaTime;
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed);

        static bool Running(MonoBehaviour b, bool needEnabled = true) =>
            !b.destroyed && b.go.activeInHierarchy && !b.go.asset && (b.enabled || !needEnabled);

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Tree(g.transform.GetChild(i).go)));

        static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.go);

        internal static void Wake(GameObject g)
        {
            if (building || g.asset || !g.activeInHierarchy) return;
            foreach (var o in Tree(g).Where(o => o.activeInHierarchy).ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && !b.destroyed)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
        }

        /// <summary>End of frame, or of a scene load's Awakes: what Destroy asked for goes before the next Start.</summary>
        static void FlushDestroys()
        {
            foreach (var o in pendingDestroy.ToList()) Flush(o);
            pendingDestroy.Clear();
            objects.RemoveAll(g => g.destroyed);
        }

        static void Flush(Object o)
        {
            if (o is GameObject g)
            {
                foreach (var t in Tree(g)) Kill(t);
                if (!(g.transform.parent is null)) g.transform.parent = null;
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.go.components.Remove(c);
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = Method(b.GetType(), message);
            if (method == null) return;
            try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        /// <summary>The instance method of that name, public or not, looked up once per type.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        internal static void LogException(Exception e) => Log("exception " + e.GetType().Name + ": " + e.Message);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.steppedFrame = Frame;
            try
            {
                if (c.routine.MoveNext())
                {
                    // Only WaitForSeconds delays a resume. Any other yielded value, including a
                    // nested IEnumerator or Coroutine, resumes next frame, whereas Unity waits for
                    // a nested coroutine to finish.
                    c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
                    return;
                }
            }
            catch (Exception e) { LogException(e); }
            coroutines.Remove(c);
        }

        static void Triggers()
        {
            // Boxes on all layers are paired with no Rigidbody2D needed, and OnTriggerStay2D is
            // never sent. Unity needs a Rigidbody2D on one of the two colliders and applies its
            // layer collision matrix.
            var boxes = Physics2D.Boxes(~0).Select(b => (box: b, bounds: b.Bounds())).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].box.isTrigger || boxes[j].box.isTrigger) && Touch(boxes[i].bounds, boxes[j].bounds))
                        now.Add((boxes[i].box, boxes[j].box));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList()) Pair(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
                if (!a.destroyed && !b.destroyed) Pair(a, b, "OnTriggerExit2D");
            touching = now;
        }

        static bool Touch((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b)
        {
            var (amin, amax) = a;
            var (bmin, bmax) = b;
            const float near = 0.01f;
            return amin.x <= bmax.x + near && bmin.x <= amax.x + near && amin.y <= bmax.y + near && bmin.y <= amax.y + near;
        }

        static void Pair(BoxCollider2D a, BoxCollider2D b, string message)
        {
            foreach (var m in a.go.components.OfType<MonoBehaviour>().ToList()) Send(m, message, b);
            foreach (var m in b.go.components.OfType<MonoBehaviour>().ToList()) Send(m, message, a);
        }

        internal static Object Instantiate(Object original, Vector3 position)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            // Only public instance fields are copied, with references into the copied tree
            // redirected to their clones. Unity also copies private fields marked SerializeField,
            // which here keep whatever the constructor gives them.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value != null && map.TryGetValue(value, out var mapped) ? mapped : value);
                }
            copy.transform.localPosition = position;
            Wake(copy);
            return (Object)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.go = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                var child = Clone(source.transform.GetChild(i).go, map);
                child.transform.parent = copy.transform;
                child.transform.localPosition = source.transform.GetChild(i).localPosition;
            }
            return copy;
        }
    }
}
