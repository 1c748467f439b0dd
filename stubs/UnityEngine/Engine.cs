// Stand-in for the Unity 4 player, the host-facing part of the engine stand-in: the host registers
// a builder for each scene name, boots a scene and runs frames. This keeps the objects, the frame
// loop and message order, the timers (Invoke, delayed Destroy, animation events), Instantiate's
// copies and the scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

public static class Engine {
    public const float FrameTime = 1f / 60f;
    public const float FixedTime = 0.02f;

    internal static readonly List<GameObject> objects = new List<GameObject>();
    private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    private static readonly List<Timer> timers = new List<Timer>();
    private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
    private static double now;
    private static double fixedTimer;
    internal static string pending;

    private class Timer {
        public double time;
        public GameObject owner;
        public Action action;
    }

    public static string loaded { get; private set; }
    public static bool quit { get; internal set; }

    public static void Register(string scene, Action build) {
        builders[scene] = build;
    }

    // Starts a run afresh in the named scene. Prefs are kept, all else starts over.
    public static void Boot(string scene) {
        Unload();
        Time.timeScale = 1f;
        Input.Clear();
        quit = false;
        now = 0;
        fixedTimer = 0;
        pending = null;
        Load(scene);
    }

    // An object kept out of the scene, for Instantiate to copy.
    public static GameObject Prefab(string name) {
        GameObject o = new GameObject(name);
        o.prefab = true;
        return o;
    }

    // The active objects of the loaded scene.
    public static IEnumerable<GameObject> Scene() {
        return objects.Where(o => InScene(o) && o.activeInHierarchy);
    }

    public static void Frame() {
        foreach (MonoBehaviour b in Behaviours()) {
            if (!b.started && Runs(b)) {
                b.started = true;
                Call(b, "Start");
            }
        }
        float dt = FrameTime * Time.timeScale;
        Time.unscaledDeltaTime = FrameTime;
        Time.deltaTime = FixedTime;
        for (fixedTimer += dt; fixedTimer >= FixedTime - 1e-6; fixedTimer -= FixedTime) {
            Each("FixedUpdate");
            Physics.Step(FixedTime);
        }
        Time.deltaTime = dt;
        Each("Update");
        now += dt;
        for (Timer t = Due(); t != null; t = Due()) {
            timers.Remove(t);
            if (!t.owner.gone) t.action();
        }
        Input.EndFrame();
        if (pending != null) {
            string scene = pending;
            pending = null;
            Unload();
            Load(scene);
        }
    }

    private static Timer Due() {
        Timer next = null;
        foreach (Timer t in timers) {
            if (t.time <= now + 1e-6 && (next == null || t.time < next.time)) next = t;
        }
        return next;
    }

    // Runs action after t scaled seconds, at the end of a frame, unless owner is gone by then.
    internal static void After(float t, GameObject owner, Action action) {
        timers.Add(new Timer { time = now + t, owner = owner, action = action });
    }

    private static void Load(string scene) {
        loaded = scene;
        builders[scene]();
    }

    private static void Unload() {
        foreach (MonoBehaviour b in Behaviours().Where(Runs).ToList()) Call(b, "OnDisable");
        foreach (GameObject o in objects) o.gone = true;
        objects.Clear();
        timers.Clear();
        Physics.contacts.Clear();
    }

    internal static void Kill(GameObject o) {
        if (o.gone) return;
        foreach (MonoBehaviour b in Behaviours(o).Where(Runs).ToList()) Call(b, "OnDisable");
        if (o.transform.parent != null) o.transform.parent.children.Remove(o.transform);
        Mark(o);
    }

    private static void Mark(GameObject o) {
        o.gone = true;
        objects.Remove(o);
        foreach (Transform c in o.transform.children) Mark(c.gameObject);
    }

    private static bool InScene(GameObject o) {
        Transform t = o.transform;
        while (t.parent != null) t = t.parent;
        return !t.gameObject.prefab && !o.gone;
    }

    internal static bool Runs(MonoBehaviour b) {
        return InScene(b.gameObject) && b.gameObject.activeInHierarchy;
    }

    private static List<MonoBehaviour> Behaviours() {
        return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }

    internal static IEnumerable<MonoBehaviour> Behaviours(GameObject o) {
        return o.components.OfType<MonoBehaviour>()
            .Concat(o.transform.children.ToList().SelectMany(c => Behaviours(c.gameObject)));
    }

    private static void Each(string message) {
        foreach (MonoBehaviour b in Behaviours()) {
            if (b.started && Runs(b)) Call(b, message);
        }
    }

    // OnEnable for each of all that runs now and did not before, OnDisable for the reverse.
    internal static void Switch(List<MonoBehaviour> before, IEnumerable<MonoBehaviour> all) {
        foreach (MonoBehaviour b in all.ToList()) {
            bool was = before.Contains(b), runs = Runs(b);
            if (was && !runs) Call(b, "OnDisable");
            else if (!was && runs) Call(b, "OnEnable");
        }
    }

    // Calls the named method, private ones and those of base classes too; false when there is none.
    internal static bool Call(MonoBehaviour b, string name, object arg = null) {
        string key = b.GetType().FullName + "." + name;
        MethodInfo m;
        if (!methods.TryGetValue(key, out m)) {
            for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public |
                                      BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            }
            methods[key] = m;
        }
        if (m == null) return false;
        try {
            m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        catch (TargetInvocationException e) {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    // Copies o with its children and components into the scene. Fields that point into the copied
    // hierarchy are pointed at the copies; all else is shared.
    internal static GameObject Copy(GameObject o) {
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        GameObject copy = Clone(o, null, map);
        foreach (Component c in map.Values.OfType<Component>()) Repoint(c, map);
        Switch(new List<MonoBehaviour>(), Behaviours(copy));
        return copy;
    }

    private static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map) {
        GameObject c = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
        map[o] = c;
        map[o.transform] = c.transform;
        c.transform.parent = parent;
        c.transform.localPosition = o.transform.localPosition;
        c.transform.rotation = o.transform.rotation;
        c.transform.localScale = o.transform.localScale;
        foreach (Component k in o.components.Skip(1)) {
            Component n = (Component)k.Clone();
            n.gameObject = c;
            n.Copied();
            c.components.Add(n);
            map[k] = n;
        }
        foreach (Transform child in o.transform.children) Clone(child.gameObject, c.transform, map);
        return c;
    }

    private static void Repoint(Component c, Dictionary<Object, Object> map) {
        Func<Object, Object> to = x => x is not null && map.ContainsKey(x) ? map[x] : x;
        for (Type t = c.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType) {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                object v = f.GetValue(c);
                Object[] a = v as Object[];
                if (v is Object) {
                    f.SetValue(c, to((Object)v));
                }
                else if (a != null && a.Any(x => !ReferenceEquals(to(x), x))) {
                    Array copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) copy.SetValue(to(a[i]), i);
                    f.SetValue(c, copy);
                }
            }
        }
    }
}
}
