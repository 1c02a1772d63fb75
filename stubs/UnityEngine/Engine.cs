// Stand-in for the Unity engine's player loop: not part of Unity's API, but the host's driver of it.
// One static world: scene builders by build index, frames of 1/60 s, held keys, PlayerPrefs, the trace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by this fixed step (times Time.timeScale), whereas Unity's
        /// frames vary in length.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        const double Eps = 1e-6;

        /// <summary>Where the trace goes, one line a change; null for none.</summary>
        public static TextWriter Trace;
        /// <summary>The file PlayerPrefs are loaded from and saved to; null keeps them in memory.</summary>
        public static string PrefsFile;
        public static readonly Dictionary<string, int> Prefs = new Dictionary<string, int>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double now, levelStart;
        internal static int frame, scene = -1;
        internal static bool building;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static int pendingScene = -1;
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject go, double due)> doomed = new List<(GameObject, double)>();
        static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        class Invocation { public MonoBehaviour owner; public MethodInfo method; public double due; public float repeat; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double wakeAt; public int wakeFrame; public AsyncOperation wait; public bool stopped; }

        /// <summary>Every object of the world, in creation order (a destroyed one leaves the list).</summary>
        public static IEnumerable<GameObject> Objects => objects;
        internal static IEnumerable<GameObject> Active => objects.Where(o => o.activeInHierarchy);
        public static IEnumerable<MonoBehaviour> ScriptsOf(GameObject go) => go.components.OfType<MonoBehaviour>();
        public static void Register(int buildIndex, Action builder) => builders[buildIndex] = builder;
        public static void Load(int buildIndex) => pendingScene = buildIndex;

        /// <summary>A fresh world: every object gone, time at 0, no keys held, PlayerPrefs empty.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(o => o.transform.parent is null).ToList()) Kill(go, false);
            objects.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); later.Clear(); loads.Clear();
            held.Clear(); down.Clear(); up.Clear(); Prefs.Clear();
            Physics2D.Clear(); CrossPlatformInputManager.Clear(); RewardBasedVideoAd.instance = null;
            now = levelStart = 0; frame = 0; scene = pendingScene = -1; Time.timeScale = 1; PrefsFile = null;
        }

        public static void LoadPrefs(string file)
        {
            PrefsFile = file;
            Prefs.Clear();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                int at = line.LastIndexOf('=');
                if (at > 0 && int.TryParse(line.Substring(at + 1), out int v)) Prefs[line.Substring(0, at)] = v;
            }
        }

        internal static void SavePrefs()
        {
            if (PrefsFile != null) File.WriteAllLines(PrefsFile, Prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void Hold(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }

        public static void Run(float seconds)
        {
            // Seconds are rounded to whole frames: 0.1 s gives 6 frames, and 0.01 s (0.6 of a
            // frame) gives 1.
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        /// <summary>One frame: scene load, Start, physics, Update, Invokes, coroutines, clip events, destruction.</summary>
        public static void Frame()
        {
            frame++;
            now += FrameTime * Time.timeScale;
            if (pendingScene >= 0) LoadNow();
            foreach (var s in Scripts())
                if (!s.started && Live(s)) { s.started = true; Call(s, "Start"); }
            // Physics steps once per frame by the frame's delta time, not zero or more times at
            // Unity's fixed timestep.
            Physics2D.Step(Time.deltaTime);
            // No LateUpdate pass follows this Update pass, unlike Unity's loop.
            foreach (var s in Scripts())
                if (s.started && Live(s)) Call(s, "Update");
            RunInvokes();
            foreach (var r in routines.ToList())
                if (!r.stopped && (r.wait != null ? r.wait.isDone : frame >= r.wakeFrame && now + Eps >= r.wakeAt)) Step(r);
            foreach (var a in objects.ToList().SelectMany(o => o.components.OfType<Animator>()).ToList())
                if (!a.IsGone && a.gameObject.activeInHierarchy) a.Tick(Time.deltaTime);
            foreach (var l in later.Where(l => l.frame <= frame).ToList())
            {
                later.Remove(l);
                try { l.action(); } catch (Exception e) { Error("ad", e); }
            }
            foreach (var d in doomed.Where(d => d.due <= now + Eps).ToList())
            {
                doomed.Remove(d);
                if (!d.go.destroyed) Kill(d.go, true);
            }
            down.Clear(); up.Clear(); CrossPlatformInputManager.EndFrame();
        }

        static bool Live(MonoBehaviour s) => !s.IsGone && s.enabled && s.gameObject.activeInHierarchy;
        static List<MonoBehaviour> Scripts() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Log(string line)
        {
            if (!building) Trace?.WriteLine($"{Time.time:F2} {line}");
        }

        static void Error(string where, Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            string line = $"error in {where}: {e.GetType().Name}: {e.Message}";
            if (Trace != null) Log(line); else Console.Error.WriteLine(line);
        }

        internal static void Later(Action action) => later.Add((frame + 1, action));

        // ---- scripts' methods, called by name at any access level ----

        static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        static void Call(MonoBehaviour s, MethodInfo m, object[] args)
        {
            try { m.Invoke(s, args); }
            catch (Exception e) { Error(s.GetType().Name + "." + m.Name, e); }
        }

        internal static void Call(MonoBehaviour s, string name)
        {
            var m = Method(s.GetType(), name, 0);
            if (m != null) Call(s, m, null);
        }

        internal static void Send(GameObject go, string name, object[] args)
        {
            foreach (var s in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.destroyed) return;
                var m = args == null ? Method(s.GetType(), name, 0) : Method(s.GetType(), name, 1) ?? Method(s.GetType(), name, 0);
                if (m != null) Call(s, m, m.GetParameters().Length == 0 ? null : args);
            }
        }

        // ---- life cycle ----

        /// <summary>Awake once, OnEnable at each activation; an Animator enters its default state.</summary>
        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour s)
            {
                if (!s.awoken) { s.awoken = true; Call(s, "Awake"); }
                if (s.enabled && !s.IsGone) Call(s, "OnEnable");
            }
            if (c is Animator a) a.EnterDefault();
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToList()) Wake(c);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void StopInactiveRoutines()
        {
            foreach (var r in routines.Where(r => !r.owner.gameObject.activeInHierarchy).ToList()) StopRoutine(r);
        }

        internal static void Doom(GameObject go, float t) => doomed.Add((go, now + t));

        static void Kill(GameObject go, bool trace)
        {
            if (trace) Log(go.name + ": destroyed");
            go.transform.SetParent(null);
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            // Only OnDestroy is called; Unity calls OnDisable first on the enabled scripts of an
            // active object being destroyed.
            foreach (var s in go.components.OfType<MonoBehaviour>())
                if (s.awoken) Call(s, "OnDestroy");
            foreach (var child in go.transform.children.ToList()) Forget(child.gameObject);
        }

        static void LoadNow()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (var go in objects.Where(o => o.transform.parent is null && !o.kept).ToList()) Kill(go, false);
            scene = index;
            levelStart = now;
            Log("scene " + index);
            int first = objects.Count;
            building = true;
            try { builders[index](); } finally { building = false; }
            foreach (var go in objects.Skip(first).ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToList()) Wake(c);
            foreach (var op in loads) op.isDone = true;
            loads.Clear();
        }

        internal static AsyncOperation LoadAsync(int index)
        {
            var op = new AsyncOperation();
            loads.Add(op);
            // A second LoadAsync before the next frame replaces the scene the first one asked for,
            // yet both operations are marked done when that one scene loads, whereas Unity loads
            // each in turn.
            pendingScene = index;
            return op;
        }

        // ---- Instantiate ----

        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var root = Copy(original, map);
            root.name = original.name + "(Clone)";
            // When a position is given the parent argument is not applied, unlike Unity's
            // Instantiate overload that takes a position, a rotation and a parent.
            if (position.HasValue) { root.transform.localPosition = position.Value; root.transform.localRotation = rotation.Value; }
            else root.transform.SetParent(parent);
            foreach (var s in map.Values.OfType<MonoBehaviour>()) Remap(s, map);
            Log(root.name + ": spawned");
            if (!building && root.activeInHierarchy) Activate(root);
            return root;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            Transform from = original.transform, to = go.transform;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
            map[original] = go;
            map[from] = to;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = c.CloneFor(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in from.children) Copy(child.gameObject, map).transform.SetParent(to);
            return go;
        }

        /// <summary>Fields (arrays too) that point into the original's hierarchy point at the clone's counterparts.</summary>
        static void Remap(MonoBehaviour s, Dictionary<Object, Object> map)
        {
            for (var t = s.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(s) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(s, mapped);
                    else if (f.GetValue(s) is Object[] array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out var m)) copy[i] = m;
                        f.SetValue(s, copy);
                    }
                }
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            var m = Method(owner.GetType(), name, 0);
            // A name with no parameterless method is dropped without a message, where Unity logs
            // an error.
            if (m != null) invokes.Add(new Invocation { owner = owner, method = m, due = now + time, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.due <= now + Eps).OrderBy(i => i.due).ToList())
            {
                if (i.owner.IsGone) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method, null);
            }
            invokes.RemoveAll(i => i.owner.IsGone);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutine(IEnumerator body)
        {
            foreach (var r in routines.Where(r => r.body == body).ToList()) StopRoutine(r);
        }

        static void StopRoutine(Routine r)
        {
            r.stopped = true;
            routines.Remove(r);
        }

        static void Step(Routine r)
        {
            if (r.owner.IsGone || !r.owner.gameObject.activeInHierarchy) { StopRoutine(r); return; }
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Error(r.owner.GetType().Name + " coroutine", e); more = false; }
            if (!more || r.stopped) { StopRoutine(r); return; }
            // Only AsyncOperation and WaitForSeconds are waited on; any other yielded value, a
            // nested coroutine included, resumes on the next frame, where Unity waits for a nested
            // coroutine to finish.
            r.wait = r.body.Current as AsyncOperation;
            r.wakeFrame = frame + 1;
            r.wakeAt = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
        }
    }
}
