// Stand-in for Unity's object model and player loop (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform, coroutines), plus Engine, the host's handle on it. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public override string ToString() => name;

        // A copy of the object, its components' fields and its children; references inside the
        // copied tree point at the copies, and each event gets listeners of its own.
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(go, null, map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                        else if (v is Events.UnityEventBase e) f.SetValue(c, e.Clone());
                    }
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject Clone(GameObject go, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name unchanged, unlike Unity, which adds " (Clone)".
            // None of its behaviours get Awake here, and their OnEnable and Start wait for the
            // next Frame, whereas Unity calls Awake and OnEnable before Instantiate returns.
            var n = new GameObject(go.name) { activeSelf = go.activeSelf };
            map[go] = n;
            n.components.Clear();
            foreach (var c in go.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = n;
                if (k is MonoBehaviour b) { b.started = false; b.enabledState = false; }
                if (k is Transform t) { t.children = new List<Transform>(); t.parent = null; n.transform = t; }
                n.components.Add(k);
                map[c] = k;
            }
            n.transform.SetParent(parent);
            foreach (var child in go.transform.children) Clone(child.gameObject, n.transform, map);
            return n;
        }

        /// <summary>
        /// This takes effect at once, unlike Unity, which delays destruction until after the
        /// current Update loop. No OnDisable or OnDestroy is called for the removed behaviours.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                foreach (var c in go.transform.children.ToArray()) Destroy(c.gameObject);
                go.transform.SetParent(null);
                Engine.objects.Remove(go);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public Transform transform;
        public bool activeSelf = true;
        public bool active => activeSelf;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (Engine.running) Engine.Sync(this, true);
        }

        /// <summary>
        /// Awake is never called, and OnEnable waits for the next Frame's Sync, whereas Unity calls
        /// both before AddComponent returns.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        // Calls the named method, public or private, on every behaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName, value);
        }

        // By name, or by path A/B/C (a trailing '/' allowed); active objects only.
        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var go in Engine.objects.Where(o => o.name == parts[0] && o.activeInHierarchy).ToArray())
            {
                var t = go.transform;
                for (int i = 1; t != null && i < parts.Length; i++)
                    t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeSelf);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// This is always true from the start, so every operation here counts as finished at once,
        /// while in Unity isDone stays false until the work completes.
        /// </summary>
        public bool isDone = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, enabledState;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this };
            r.stack.Push(routine);
            if (Engine.Step(r)) Engine.routines.Add(r);
            return new Coroutine();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent;
        internal List<Transform> children = new();
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 offsetMax;
    }

    // The host's side of the stand-in: the loaded scene's objects, the player loop, scene loads,
    // input and clicks the host makes, and where the web's files live.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<Routine> routines = new();
        internal static bool running;
        static string pendingScene;
        public static string sceneName = "";
        public static Action<string> Build = _ => { };
        public static readonly HashSet<KeyCode> keys = new();
        public static string guiClick;
        public static List<string> guiShown = new(), guiDrawn = new();

        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new();
            public object wait;
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        public static void Load(string name)
        {
            foreach (var o in objects.ToArray()) o.destroyed = true;
            objects.Clear();
            routines.Clear();
            running = false;
            sceneName = name.Substring(name.LastIndexOf('/') + 1);
            Console.WriteLine("scene: " + sceneName);
            Build(sceneName);
            running = true;
        }

        internal static void LoadLater(string name) => pendingScene = name;

        // One frame: OnEnable where due, Start once, Update, coroutines, OnGUI, then a pending load.
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (var o in objects.ToArray()) Sync(o, false);
            foreach (var b in Behaviours().Where(b => !b.started && b.isActiveAndEnabled)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Behaviours().Where(b => b.started && b.isActiveAndEnabled && !b.destroyed)) Call(b, "Update");
            foreach (var r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (Blocked(r.wait)) continue;
                if (!Step(r)) routines.Remove(r);
            }
            guiDrawn = new List<string>();
            foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled)) Call(b, "OnGUI");
            guiShown = guiDrawn;
            guiClick = null;
            keys.Clear();
            if (pendingScene != null)
            {
                var n = pendingScene;
                pendingScene = null;
                Load(n);
                Frame();
            }
        }

        public static void Quit()
        {
            foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled)) Call(b, "OnApplicationQuit");
        }

        internal static void Sync(GameObject go, bool tree)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                bool want = b.isActiveAndEnabled;
                if (want == b.enabledState) continue;
                b.enabledState = want;
                Call(b, want ? "OnEnable" : "OnDisable");
            }
            if (tree) foreach (var c in go.transform.children.ToArray()) Sync(c.gameObject, true);
        }

        /// <summary>
        /// Only a WaitForSeconds that has not yet run out, or an AsyncOperation that is not done,
        /// holds a routine back. Any other yielded value resumes on the next Frame, a yielded
        /// Coroutine included, whereas Unity waits for that Coroutine to finish.
        /// </summary>
        static bool Blocked(object wait) =>
            wait is WaitForSeconds w ? Time.time < w.until : wait is AsyncOperation a && !a.isDone;

        // Runs a coroutine to its next yield; false once it has finished.
        internal static bool Step(Routine r)
        {
            r.wait = null;
            while (r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { r.stack.Push(inner); continue; }
                r.wait = top.Current;
                return true;
            }
            return false;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        // The named method, public or private, found once per type.
        internal static void Call(MonoBehaviour b, string method, object arg = null)
        {
            if (!methods.TryGetValue((b.GetType(), method), out var m))
            {
                for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                methods[(b.GetType(), method)] = m;
            }
            if (m == null) return;
            try { if (m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null) is IEnumerator routine) b.StartCoroutine(routine); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
        }

        internal static bool GuiButton(string label)
        {
            guiDrawn.Add(label);
            if (label != guiClick) return false;
            guiClick = null;
            return true;
        }

        // The local file standing for a URL (UNITY_WEB_ROOT/host/path), or null with no web root.
        public static string WebPath(string url)
        {
            var root = Environment.GetEnvironmentVariable("UNITY_WEB_ROOT");
            if (string.IsNullOrEmpty(root)) return null;
            var u = new Uri(url);
            return System.IO.Path.Combine(root, u.Host + u.AbsolutePath);
        }
    }
}
