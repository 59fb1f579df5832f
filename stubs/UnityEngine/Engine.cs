// Stand-in for the Unity engine (not Unity itself): the frame loop, scenes, prefabs, messages, Invoke timers,
// coroutines, key events and a text renderer. The start (host/) registers scenes and prefabs and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly HashSet<Object> toDestroy = new HashSet<Object>();
        static readonly Queue<Event> keys = new Queue<Event>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Task> requests = new List<Task>();
        static List<GameObject> building;
        static object pendingScene;

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string ResourcesRoot = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        static Engine() { CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture; CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

        class Timer { public MonoBehaviour owner; public string method; public Action action; public float due, repeat; }

        // ---- what the start registers ----
        public static void RegisterScene(string name, Action builder) => scenes.Add((name, builder));
        public static void RegisterPrefab(string path, Func<GameObject> builder) => prefabs[path] = builder;
        internal static GameObject LoadPrefab(string path)
        {
            if (!prefabs.TryGetValue(path, out var b)) return null;
            return new GameObject(path.Substring(path.LastIndexOf('/') + 1), b);
        }

        // ---- objects ----
        internal static void Register(GameObject go)
        {
            Objects.Add(go);
            if (building != null) building.Add(go); else go.awoken = true;
        }

        static List<GameObject> Build(Func<GameObject> builder, out GameObject root)
        {
            var outer = building;
            var made = building = new List<GameObject>();
            try { root = builder(); }
            finally { building = outer; outer?.AddRange(made); }
            return made;
        }

        internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion? rotation)
        {
            // Only objects built from a registered prefab can be cloned here, and anything else
            // throws. Unity's Instantiate copies any existing object or component.
            if (original is null || original.prefab == null) throw new ArgumentException("Instantiate: not a registered prefab: " + original);
            var made = Build(original.prefab, out var root);
            root.name += "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (building == null) foreach (var go in made) if (go.activeInHierarchy) AwakeTree(go);
            return root;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            go.awoken = true;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken) AwakeBehaviour(mb);
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void AwakeBehaviour(MonoBehaviour mb)
        {
            mb.awoken = true;
            pendingStarts.Add(mb);
            Call(mb, "Awake");
        }

        internal static void MarkDestroy(Object obj) => toDestroy.Add(obj);

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken) Call(mb, "OnDestroy");
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            Objects.Remove(go);
        }

        // ---- messages found by name, private ones and those of base classes too ----
        static MethodInfo Find(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out var m)) return m;
                for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                return methods[(type, name)] = m;
            }
        }

        internal static bool Has(MonoBehaviour mb, string name) => Find(mb.GetType(), name) != null;

        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Debug.Log("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException); }
            return true;
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours(string message) =>
            Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(mb => mb.started && Has(mb, message)).ToList();

        static void Broadcast(string message)
        {
            foreach (var mb in Behaviours(message)) if (Live(mb)) Call(mb, message);
        }

        // ---- Invoke timers and coroutines ----
        internal static void AddTimer(MonoBehaviour owner, string method, float delay, float repeat) =>
            timers.Add(new Timer { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        internal static void After(float delay, Action action) => timers.Add(new Timer { action = action, due = Time.time + delay, repeat = -1 });
        internal static void CancelTimers(MonoBehaviour owner, string method) => timers.RemoveAll(t => t.owner == (object)owner && t.method == method);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
                var y = co.routine.Current;
                co.waitingOn = y is WaitForSeconds w ? Time.time + w.seconds : y;
            }
            catch (Exception e) { co.done = true; Debug.Log("Exception in coroutine of " + co.owner.GetType().Name + ": " + e); }
        }

        static bool Ready(object wait) => wait switch
        {
            float until => Time.time >= until - 1e-4f,
            WWW www => www.isDone,
            Coroutine c => c.done,
            _ => true,
        };

        static void RunTimersAndCoroutines()
        {
            foreach (var t in timers.Where(t => t.due <= Time.time + 1e-4f).OrderBy(t => t.due).ToList())
            {
                if (!timers.Contains(t)) continue;
                if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
                if (t.action != null) t.action();
                else if (t.owner.destroyed) timers.Remove(t);
                else Call(t.owner, t.method);
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.owner.destroyed) co.done = true;
                else if (!co.done && co.owner.gameObject.activeInHierarchy && Ready(co.waitingOn)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- scenes ----
        internal static void RequestScene(object nameOrIndex) => pendingScene = nameOrIndex;

        static void LoadPending()
        {
            var want = pendingScene;
            pendingScene = null;
            int index = want is int i ? i : scenes.FindIndex(s => s.name == (string)want);
            if (index < 0 || index >= scenes.Count) { Debug.Log("Scene " + want + " is not registered"); return; }
            foreach (var go in Objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(go);
            timers.RemoveAll(t => t.owner != null && t.owner.destroyed);
            SceneName = scenes[index].name;
            Debug.Log("Loading scene " + SceneName);
            var made = Build(() => { scenes[index].build(); return null; }, out _);
            foreach (var go in made) if (go.activeInHierarchy) AwakeTree(go);
        }

        /// <summary>Loads a scene at once, as the start does for scene 0.</summary>
        public static void LoadScene(object nameOrIndex) { pendingScene = nameOrIndex; LoadPending(); }

        // ---- the frame ----
        public static void Frame()
        {
            // Every frame advances time by the fixed Step of 0.02 s times timeScale, so deltaTime
            // and Time.time are simulated values. In Unity, deltaTime is the measured real time of
            // the last frame and varies from frame to frame.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            for (int i = 0; i < pendingStarts.Count; i++)
            {
                var mb = pendingStarts[i];
                if (mb.destroyed || mb.started) continue;
                if (!Live(mb)) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            pendingStarts.RemoveAll(mb => mb.started || mb.destroyed);
            // In this stub, FixedUpdate and one physics step run exactly once per frame. Unity
            // runs them zero, one or several times per frame, as many as there are fixed timesteps
            // in the real time that has passed.
            Broadcast("FixedUpdate");
            Physics.Simulate(Time.fixedDeltaTime);
            // This frame broadcasts no LateUpdate, which Unity sends to every live behaviour after
            // Update.
            Broadcast("Update");
            while (true)
            {
                Event e;
                lock (keys) { if (keys.Count == 0) break; e = keys.Dequeue(); }
                Event.current = e;
                // OnGUI runs once for each queued key event, and not at all in a frame that has
                // none. Unity also calls it for layout and repaint events every frame, so OnGUI
                // code that draws or lays out gets no such calls here.
                Broadcast("OnGUI");
            }
            RunTimersAndCoroutines();
            while (toDestroy.Count > 0)
            {
                var list = toDestroy.ToList();
                toDestroy.Clear();
                foreach (var obj in list)
                    if (obj is GameObject go) DestroyNow(go);
                    else if (obj is Component c && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            if (pendingScene != null) LoadPending();
        }

        /// <summary>Runs simulated seconds as fast as the machine goes, or until done() holds.</summary>
        public static bool Simulate(float seconds, Func<bool> done = null)
        {
            for (float t = 0; t < seconds && !QuitRequested; t += Step)
            {
                if (done != null && done()) return true;
                Frame();
            }
            return done != null && done();
        }

        /// <summary>Runs in real time, a frame every 20 ms, until stop() holds or the game quits.</summary>
        public static void RunRealtime(Func<bool> stop)
        {
            var clock = Stopwatch.StartNew();
            long frames = 0;
            while (!QuitRequested && !stop())
            {
                Frame();
                frames++;
                var ahead = frames * Step * 1000 - clock.ElapsedMilliseconds;
                if (ahead > 0) Thread.Sleep((int)ahead);
            }
        }

        /// <summary>A key press as a remote gives it: KeyDown then KeyUp, each an OnGUI event.</summary>
        public static void PressKey(KeyCode key)
        {
            lock (keys)
            {
                keys.Enqueue(new Event { type = EventType.KeyDown, keyCode = key });
                keys.Enqueue(new Event { type = EventType.KeyUp, keyCode = key });
            }
        }

        /// <summary>Waits for the HTTP requests already sent, as Application.Quit lets them finish.</summary>
        public static void FinishRequests(int millis)
        {
            Task[] pending;
            lock (requests) pending = requests.ToArray();
            Task.WaitAll(pending, millis);
        }

        // ---- the renderer stand-in ----
        static bool Shown(Transform t)
        {
            for (; t != null; t = t.parent)
                if (!t.gameObject.active || t.localScale == Vector3.zero) return false;
            return true;
        }

        /// <summary>What a player would see: each shown UI element with its text, or its sprite and fill.</summary>
        public static List<string> Render()
        {
            var lines = new List<string>();
            foreach (var go in Objects.ToList())
            {
                if (go.destroyed || !Shown(go.transform)) continue;
                var scale = go.transform.localScale.x == 1 ? "" : " x" + go.transform.localScale.x.ToString("0.0#");
                foreach (var c in go.components)
                {
                    if (c is UI.Text text && text.enabled) lines.Add(go.name + ": " + text.text + scale);
                    if (c is UI.Image image && image.enabled)
                        lines.Add(go.name + ": [" + (image.sprite == null ? "" : image.sprite.name) + "]" + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00") : "") + scale);
                }
            }
            return lines;
        }

        /// <summary>Finds an object of the running scene by name (for the start and the tests).</summary>
        public static GameObject Find(string name) => Objects.FirstOrDefault(o => o.name == name && !o.destroyed);
    }
}
