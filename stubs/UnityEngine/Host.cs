// Stand-in of the Unity engine (not Unity's code): Host plays the engine's own part,
// running frames, messages, timers, coroutines, scene loads and input for the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> Log = new List<string>();

        class Timer { public MonoBehaviour owner; public string method; public IEnumerator routine; public float due, repeat; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(Object obj, float at)> dying = new List<(Object, float)>();
        static List<Action> later = new List<Action>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string loading;
        static float unscaled;
        static int frameCount;
        const float Epsilon = 1e-4f;

        public static void Scene(string name, Action build) => scenes.Add((name, build));

        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            objects.Remove(go);
            go.inScene = false;
            return go;
        }

        public static void Run(float seconds)
        {
            for (var end = unscaled + seconds; unscaled < end - Epsilon;) Frame();
        }

        public static void Tap(string name) =>
            Hold(Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position), 0.02f);

        public static void Hold(Vector3 screenPoint, float seconds)
        {
            Input.mousePosition = screenPoint;
            Input.down = Input.held = true;
            for (var end = unscaled + seconds; unscaled < end - Epsilon; Input.down = false) Frame();
            Input.held = false;
            Input.up = true;
            Frame();
            Input.up = false;
        }

        public static void Press(KeyCode key)
        {
            Input.key = key;
            Frame();
            Input.key = null;
        }

        public static void Frame()
        {
            frameCount++;
            unscaled += 0.02f;
            // Every frame is a fixed step of 0.02 s of unscaled time, while Unity's frames vary in
            // length.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            var answers = later;
            later = new List<Action>();
            answers.ForEach(Guard);
            var live = objects.SelectMany(g => Behaviours(g, false)).ToList();
            foreach (var b in live.Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, while Unity may run it zero, one or
            // several times per frame at its fixed timestep.
            Each(live, "FixedUpdate");
            Physics();
            Each(live, "Update");
            foreach (var t in timers.ToList())
            {
                if (t.owner.destroyed || t.routine != null && !t.owner.gameObject.activeInHierarchy) timers.Remove(t);
                else if (t.frame < frameCount && Time.time + Epsilon >= t.due) Step(t);
            }
            Each(live, "OnGUI");
            foreach (var d in dying.Where(d => d.at <= Time.time + Epsilon).ToList())
            {
                dying.Remove(d);
                if (d.obj is GameObject go) Kill(go);
                else if (d.obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            if (loading != null) Load();
        }

        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) Kill(go);
            objects.Clear(); scenes.Clear(); timers.Clear(); dying.Clear(); later.Clear(); touching.Clear(); Log.Clear();
            PlayerPrefs.values.Clear();
            Time.time = Time.deltaTime = unscaled = 0;
            Time.timeScale = 1;
            Input.down = Input.held = Input.up = false;
            Input.key = null;
            Input.mousePosition = default;
            loading = null;
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Screen.width = 800; Screen.height = 480; Screen.dpi = 240;
            Prime31.Store.Reset();
        }

        internal static void Later(Action answer) => later.Add(answer);

        internal static void Call(string what, params object[] args) => Debug.Log(what + "(" + string.Join(", ", args.Select(Shown)) + ")");

        // A list shows as [a, b, ...].
        internal static object Shown(object a) => a is IEnumerable e && !(a is string) ? "[" + string.Join(", ", e.Cast<object>()) + "]" : a;

        internal static void Load(int index) { if (index >= 0 && index < scenes.Count) loading = scenes[index].name; }
        internal static void Load(string name) => loading = name;

        static void Load()
        {
            var index = scenes.FindIndex(s => s.name == loading);
            Application.loadedLevel = index;
            Application.loadedLevelName = loading;
            loading = null;
            var kept = objects.Where(g => g.kept).ToList();
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(go);
            building = true;
            try { if (index >= 0) scenes[index].build(); }
            finally { building = false; }
            foreach (var go in objects.ToList()) Wake(go, false, false);
            foreach (var go in kept) foreach (var b in Behaviours(go, true)) Send(b, "OnLevelWasLoaded", index);
        }

        // The components of that type on active objects.
        internal static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        // Behaviours of an active object (and of its active children), in order.
        internal static List<MonoBehaviour> Behaviours(GameObject go, bool deep)
        {
            var list = new List<MonoBehaviour>();
            if (!go.activeInHierarchy) return list;
            list.AddRange(go.components.OfType<MonoBehaviour>().Where(b => b.enabled));
            if (deep) foreach (var t in go.transform.children.ToList()) list.AddRange(Behaviours(t.gameObject, true));
            return list;
        }

        internal static void Wake(GameObject go, bool deep, bool enableAgain)
        {
            if (building || !go.inScene) return;
            foreach (var b in Behaviours(go, deep))
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); Send(b, "OnEnable"); }
                else if (enableAgain) Send(b, "OnEnable");
            }
        }

        internal static void Kill(GameObject go)
        {
            if (!go) return;
            if (go.inScene) foreach (var b in Behaviours(go, true)) Send(b, "OnDisable");
            go.transform.parent?.children.Remove(go.transform);
            Bury(go);
        }

        static void Bury(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var t in go.transform.children) Bury(t.gameObject);
        }

        static void Each(List<MonoBehaviour> live, string message)
        {
            foreach (var b in live)
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        // Calls the named message of a script, on any access level, base classes included.
        internal static bool Send(MonoBehaviour b, string message, params object[] args)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message);
                methods[(type, message)] = method;
            }
            if (method == null) return false;
            var pass = method.GetParameters().Length == 0 ? null : args.Length > 0 ? args : new object[1];
            Guard(() =>
            {
                if (method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, pass, null) is IEnumerator routine) StartCoroutine(b, routine);
            });
            return true;
        }

        // As Unity does, an exception in a script is logged and the frame goes on.
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) =>
            timers.Add(new Timer { owner = owner, method = method, due = Time.time + time, repeat = repeat });

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var t = new Timer { owner = owner, routine = routine };
            timers.Add(t);
            Step(t);
        }

        static void Step(Timer t)
        {
            if (t.routine == null)
            {
                if (t.repeat < 0) timers.Remove(t);
                else t.due += t.repeat;
                Send(t.owner, t.method);
                return;
            }
            var more = false;
            Guard(() => more = t.routine.MoveNext());
            if (!more) { timers.Remove(t); return; }
            t.frame = frameCount;
            t.due = t.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void Destroy(Object obj, float t) => dying.Add((obj, Time.time + t));

        static void Physics()
        {
            foreach (var body in Live<Rigidbody2D>())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            var colliders = Physics2D.Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Trigger messages need no Rigidbody2D here, unlike Unity, which sends them
                    // only when one of the two colliders has one. Only OnTriggerEnter2D is sent,
                    // never Stay or Exit.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var s in Behaviours(a.gameObject, false)) Send(s, "OnTriggerEnter2D", b);
                    foreach (var s in Behaviours(b.gameObject, false)) Send(s, "OnTriggerEnter2D", a);
                }
            touching = now;
        }
    }
}
