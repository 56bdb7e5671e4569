// Stands in for the Unity player loop: frames, lifecycle messages, invokes, coroutines, destroys, scenes, made-up contents; plus the host API for the player and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const float Step = 1f / 30f;
        internal static long seq;
        internal static double time, realTime;
        internal static int frame;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        internal static readonly List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>(), activating = new List<AsyncOperation>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static bool mouseDown, mouseNext;
        internal static string activeScene = "";
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Assembly engine = typeof(EngineHost).Assembly;
        static string pendingScene;
        static Type sceneScript;
        static int fillDepth;

        sealed class InvokeEntry { public MonoBehaviour b; public string name; public double due; public float rate; public bool dead; }

        /// <summary>True once Application.Quit() was called; Quitting is raised at that moment.</summary>
        public static bool Quit { get; internal set; }
        public static event Action Quitting;
        internal static void RaiseQuit() { Quit = true; Quitting?.Invoke(); }

        // ---- host API ----
        public static void Boot(string scene = "Empty")
        {
            // Scene objects go first, then the kept ones; teardown callbacks may make new objects, which go too.
            while (roots.Count > 0) foreach (GameObject g in roots.OrderBy(r => r.keep).ToList()) { DestroyNow(g); roots.Remove(g); }
            foreach (GameObject g in templates.Values) DestroyNow(g);
            roots.Clear(); templates.Clear(); behaviours.Clear(); pendingStart.Clear(); invokes.Clear(); coroutines.Clear();
            tweens.Clear(); destroys.Clear(); loads.Clear(); activating.Clear(); later.Clear();
            keysDown.Clear(); keysNext.Clear(); mouseDown = mouseNext = false;
            time = realTime = 0; frame = 0; Time.timeScale = 1f; pendingScene = null; Quit = false;
            LoadNow(scene);
        }

        public static void Frame()
        {
            frame++;
            // Game time always advances by one thirtieth of a second times Time.timeScale, and
            // real time by one thirtieth, whereas Unity measures the real time that passed between
            // frames.
            time += Step * Time.timeScale;
            realTime += Step;
            (keysDown, keysNext) = (keysNext, keysDown);
            keysNext.Clear();
            mouseDown = mouseNext; mouseNext = false;

            foreach (MonoBehaviour b in pendingStart.ToList())
            {
                if (b.destroyed) pendingStart.Remove(b);
                else if (b.on)
                {
                    pendingStart.Remove(b);
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e);
                }
            }
            // Only Start, Update and LateUpdate are called each frame; Unity also calls
            // FixedUpdate on its physics steps, which never happens here.
            foreach (MonoBehaviour b in behaviours.ToList()) if (b.on && b.started && !b.destroyed) Call(b, "Update");
            foreach (MonoBehaviour b in behaviours.ToList()) if (b.on && b.started && !b.destroyed) Call(b, "LateUpdate");
            RunInvokes();
            // Coroutines resume here after LateUpdate and the invokes, whereas Unity resumes a
            // coroutine that yielded null or a wait after Update and before LateUpdate.
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && (c.owner.destroyed || c.waitDone())) { if (c.owner.destroyed) c.done = true; else Resume(c); }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in behaviours.ToList()) if (b is UITweener tw && b.on && !b.destroyed) Guard(tw.Tick);
            foreach (DG.Tweening.Tween tw in tweens.ToList())
                if (tw.killed || tw.DeadTarget() || Guard(tw.Advance)) { tw.killed = true; tweens.Remove(tw); }
            foreach (AsyncOperation op in loads.ToList())
            {
                // Progress rises by 0.3 a frame, so a load reaches 0.9 on its third frame whatever
                // the scene, instead of following real loading work as in Unity.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation) { pendingScene = op.scene; loads.Remove(op); activating.Add(op); }
            }
            foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
            behaviours.RemoveAll(b => b.destroyed);
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
            keysDown.Clear();
            mouseDown = false;
        }

        /// <summary>Set by a host that runs frames faster than real time (the tests): true while the
        /// game waits on a server. Run and RunUntil then let real time pass instead of game time (up to
        /// 30 s a wait), as if the server answered at once, however loaded the machine.</summary>
        public static Func<bool> AwaitingServer;

        static void AwaitServer()
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (AwaitingServer != null && AwaitingServer() && watch.Elapsed.TotalSeconds < 30) Thread.Sleep(1);
        }

        public static void Run(float seconds)
        {
            double end = realTime + seconds;
            while (realTime + 1e-6 < end) { AwaitServer(); Frame(); }
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds = 10f)
        {
            double end = realTime + maxSeconds;
            while (!done())
            {
                if (realTime + 1e-6 >= end) return false;
                AwaitServer();
                Frame();
            }
            return true;
        }

        public static string Look()
        {
            var sb = new StringBuilder();
            foreach (var (g, path) in ActiveWithPaths())
            {
                foreach (UILabel l in g.components.OfType<UILabel>())
                    if (l.enabled && !string.IsNullOrEmpty(l.text)) sb.Append("label ").Append(path).Append(": ").Append(l.text.Replace("\r", "").Replace("\n", "\\n")).Append('\n');
                foreach (UIInput i in g.components.OfType<UIInput>()) sb.Append("input ").Append(path).Append(" = ").Append(i.value).Append('\n');
                foreach (UIToggle t in g.components.OfType<UIToggle>()) sb.Append("toggle ").Append(path).Append(" = ").Append(t.value ? "true" : "false").Append('\n');
                if (Clickable(g))
                {
                    UIButton btn = (UIButton)g.Existing(typeof(UIButton));
                    sb.Append("button ").Append(path).Append(btn != null && !btn.isEnabled ? " (disabled)" : "").Append('\n');
                }
            }
            return sb.ToString();
        }

        public static GameObject Find(string name)
        {
            var all = ActiveWithPaths().ToList();
            return all.Where(p => p.go.name == name).OrderBy(p => p.go.seq).LastOrDefault().go
                ?? all.Where(p => p.path == name || p.path.EndsWith("/" + name)).OrderBy(p => p.go.seq).LastOrDefault().go;
        }

        // The actions below return false when nothing matches (or the button is disabled, or the key is unknown); they run between frames.
        public static bool Click(string name)
        {
            GameObject g = Target(name);
            if (g == null) return false;
            mouseNext = true;
            UICamera.hoveredObject = g;
            g.SendMessage("OnClick");
            return true;
        }
        public static bool Press(string name) => SendPress(name, true);
        public static bool Release(string name) => SendPress(name, false);
        static bool SendPress(string name, bool down)
        {
            GameObject g = Target(name);
            if (g == null) return false;
            if (down) mouseNext = true;
            UICamera.hoveredObject = g;
            g.SendMessage("OnPress", down);
            return true;
        }
        static GameObject Target(string name)
        {
            GameObject g = Find(name);
            return g == null || g.Existing(typeof(UIButton)) is UIButton b && !b.isEnabled ? null : g;
        }

        public static bool Drag(string name, string target)
        {
            GameObject g = Find(name), t = Find(target);
            if (g == null || t == null || !(g.Existing(typeof(UIDragDropItem)) is UIDragDropItem item)) return false;
            Guard(() => item.DragTo(t));
            return true;
        }

        public static bool Type(string name, string text)
        {
            GameObject g = Find(name);
            if (g == null) return false;
            if (g.Existing(typeof(UIInput)) is UIInput input) Guard(() => input.value = text);
            else if (g.Existing(typeof(UIPopupList)) is UIPopupList popup) Guard(() => popup.value = text);
            else return false;
            return true;
        }

        public static bool Key(string key)
        {
            if (!Enum.TryParse(key, true, out KeyCode code)) return false;
            keysNext.Add(code);
            return true;
        }

        // ---- object model ----
        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                yield return g;
                for (int i = g.transform.children.Count - 1; i >= 0; i--) stack.Push(g.transform.children[i].go);
            }
        }

        static IEnumerable<(GameObject go, string path)> ActiveWithPaths()
        {
            var list = new List<(GameObject, string)>();
            void Walk(GameObject g, string prefix)
            {
                if (!g.active || g.destroyed) return;
                string path = prefix == null ? g.name : prefix + "/" + g.name;
                list.Add((g, path));
                foreach (Transform c in g.transform.children) Walk(c.go, path);
            }
            foreach (GameObject r in roots) Walk(r, null);
            return list;
        }

        static bool Clickable(GameObject g) => g.components.Any(c => !c.destroyed &&
            (c is UIEventListener l ? l.onClick != null : c is UIButton || c is UIToggle || c.GetType().Assembly != engine && Method(c.GetType(), "OnClick", 0) != null));

        internal static GameObject MakeChild(GameObject parent, string name, bool active)
        {
            var g = new GameObject(name) { active = active };
            g.transform.SetParent(parent.transform, false);
            return g;
        }

        internal static Component Add(GameObject g, Type t)
        {
            if (g.destroyed || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return null;
            if (t == typeof(Transform)) return g.transform;
            foreach (RequireComponent r in t.GetCustomAttributes<RequireComponent>(true))
                foreach (Type rt in r.types) if (g.Existing(rt) == null) Add(g, rt);
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = g;
            g.components.Add(c);
            if (c is MonoBehaviour b) behaviours.Add(b);
            // Fill runs only for game types, and it gives every still-null public or
            // SerializeField reference a made-up object: a child named after the field, or a
            // component found on an ancestor or, for panels, on a sibling. Unity's AddComponent
            // leaves such references null.
            if (t.Assembly != engine) Fill(c);
            SyncComponent(c);
            return c;
        }

        static void Fill(Component c)
        {
            if (fillDepth > 16) return;
            fillDepth++;
            try
            {
                for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                        Type ft = f.FieldType;
                        object v = null;
                        if (ft == typeof(GameObject)) v = ChildFor(c.go, f.Name, true);
                        else if (ft == typeof(Transform)) v = ChildFor(c.go, f.Name, true).transform;
                        else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                        {
                            Component found = null;
                            for (Transform a = c.transform; a != null && found == null; a = a.parent) found = a.go.Existing(ft);
                            bool panel = IsPanel(ft);
                            // A panel that a panel holds stands beside it, as the game's panels are siblings in its scenes.
                            Transform beside = panel && IsPanel(c.GetType()) ? c.transform.parent : null;
                            if (beside != null)
                                found = found ?? beside.children.Select(ch => ch.go.Existing(ft)).FirstOrDefault(x => x != null);
                            // A movie waits hidden too, so that it plays when it is shown.
                            bool movie = ft.GetCustomAttributes<RequireComponent>(true).Any(r => r.types.Contains(typeof(MMT.MobileMovieTexture)));
                            v = found ?? ChildFor(beside != null ? beside.go : c.go, f.Name, !panel && !movie, panel ? ft : null).GetComponent(ft);
                        }
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Component).IsAssignableFrom(ft.GetGenericArguments()[0]))
                        {
                            // A list of components (mine slots, stars) gets fifteen children named after the field, one each.
                            var list = (System.Collections.IList)Activator.CreateInstance(ft);
                            for (int i = 1; i <= 15; i++) list.Add(ChildFor(c.go, f.Name + i, true).GetComponent(ft.GetGenericArguments()[0]));
                            v = list;
                        }
                        if (v != null) f.SetValue(c, v);
                    }
            }
            finally { fillDepth--; }
        }

        static bool IsPanel(Type t) => t.Assembly != engine && t.Name.EndsWith("Panel") && t != sceneScript;

        // Two screens' panels of different kinds under one name get an object each.
        static GameObject ChildFor(GameObject g, string name, bool active, Type panel = null) =>
            g.transform.children.FirstOrDefault(ch => ch.go.name == name && !ch.go.destroyed
                && (panel == null || !ch.go.components.Any(o => IsPanel(o.GetType()) && !panel.IsInstanceOfType(o))))?.go ?? MakeChild(g, name, active);

        internal static void Sync(GameObject g)
        {
            foreach (Component c in g.components.ToList()) SyncComponent(c);
            foreach (Transform ch in g.transform.children.ToList()) Sync(ch.go);
        }

        internal static void SyncComponent(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            if (!b.go.activeInHierarchy) { if (b.on) Off(b, true); return; }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed) return;
            }
            bool want = b.enabled && b.go.activeInHierarchy;
            if (want && !b.on)
            {
                b.on = true;
                if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
                Call(b, "OnEnable");
            }
            else if (!want && b.on) Off(b, !b.go.activeInHierarchy);
        }

        static void Off(MonoBehaviour b, bool stopCoroutines)
        {
            b.on = false;
            Call(b, "OnDisable");
            if (stopCoroutines) StopCoroutines(c => c.owner == b);
        }

        /// <summary>
        /// A message that no component handles is dropped silently here, unlike Unity's
        /// SendMessage, which by default logs an error when no receiver has the method.
        /// </summary>
        internal static void Send(GameObject g, string name, object arg)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.destroyed) continue;
                if (arg != null && Method(b.GetType(), name, 1) != null) Call(b, name, arg);
                else Call(b, name);
            }
        }

        internal static MethodInfo Method(Type t, string name, int argc)
        {
            if (!methods.TryGetValue((t, name, argc), out MethodInfo mi))
            {
                for (Type x = t; x != null && mi == null; x = x.BaseType)
                    mi = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
                methods[(t, name, argc)] = mi;
            }
            return mi;
        }

        internal static object Call(Object target, string name, params object[] args)
        {
            MethodInfo mi = Method(target.GetType(), name, args.Length);
            if (mi == null) return null;
            try { return mi.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            catch (ArgumentException e) { Debug.LogError(e); }
            return null;
        }

        internal static bool Guard(Func<bool> f)
        {
            try { return f(); }
            catch (Exception e) { Debug.LogError(e); return true; }
        }
        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void Later(Action a) => later.Add((frame + 1, a));

        // ---- invokes and coroutines ----
        internal static void AddInvoke(MonoBehaviour b, string name, float t, float rate) =>
            invokes.Add(new InvokeEntry { b = b, name = name, due = time + t, rate = rate });

        internal static void CancelInvoke(MonoBehaviour b, string name)
        {
            foreach (InvokeEntry i in invokes) if (i.b == b && (name == null || i.name == name)) i.dead = true;
        }

        internal static bool IsInvoking(MonoBehaviour b, string name) => invokes.Any(i => !i.dead && i.b == b && (name == null || i.name == name));

        static void RunInvokes()
        {
            foreach (var l in later.Where(l => l.frame <= frame).ToList()) { later.Remove(l); Guard(l.action); }
            foreach (InvokeEntry i in invokes.Where(i => !i.dead && i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
            {
                if (i.dead) continue;
                if (i.b.destroyed) { i.dead = true; continue; }
                if (i.rate < 0) i.dead = true; else i.due += i.rate;
                Call(i.b, i.name);
            }
            invokes.RemoveAll(i => i.dead);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines) if (match(c)) c.done = true;
        }

        static void Resume(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); c.done = true; return; }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                int f = frame;
                switch (top.Current)
                {
                    case IEnumerator inner: c.stack.Push(inner); continue;
                    case WaitForSeconds w: double until = time + w.seconds; c.waitDone = () => frame > f && time + 1e-6 >= until; break;
                    case WWW w: c.waitDone = () => w.isDone; break;
                    case AsyncOperation op: c.waitDone = () => op.isDone; break;
                    case Coroutine other: c.waitDone = () => other.done; break;
                    default: c.waitDone = () => frame > f; break;
                }
                return;
            }
        }

        // ---- destroy, clone, scenes ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if (!Object.Dead(obj)) destroys.Add((obj, time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.Dead(obj)) return;
            // A Transform passed here is left as it is without any message, whereas Unity logs an
            // error when asked to destroy a Transform.
            if (obj is GameObject g)
            {
                Transform p = g.transform.parent;
                Kill(g);
                if (p != null) p.children.Remove(g.transform); else roots.Remove(g);
            }
            else if (obj is Component c && !(c is Transform))
            {
                KillComponent(c);
                c.go.components.Remove(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            foreach (Component c in g.components.ToList()) KillComponent(c);
            foreach (Transform ch in g.transform.children.ToList()) Kill(ch.go);
            g.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.on) Off(b, true);
                if (b.awoken) Call(b, "OnDestroy");
                CancelInvoke(b, null);
                StopCoroutines(x => x.owner == b);
            }
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.Copy();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>()) behaviours.Add(b);
            copy.name = src.name + "(Clone)";
            copy.template = false;
            if (parent != null) { copy.transform._parent = parent; parent.children.Add(copy.transform); }
            else roots.Add(copy);
            Sync(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, true) { active = src.active, layer = src.layer, tag = src.tag };
            Transform s = src.transform, t = g.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            map[src] = g;
            map[s] = t;
            foreach (Component c in src.components.Where(c => !c.destroyed && !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                if (c is Behaviour bc) ((Behaviour)n).SetEnabledRaw(bc.enabled);
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform ch in s.children.Where(ch => !ch.go.destroyed))
            {
                GameObject cg = CopyTree(ch.go, map);
                cg.transform._parent = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool game = from.GetType().Assembly != engine;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!game || f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                    return copy;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) list.Add(MapValue(x, map));
                    return list;
                default: return v;
            }
        }

        internal static void RequestScene(string name) => pendingScene = name;

        static void LoadNow(string name)
        {
            foreach (GameObject g in roots.ToList()) if (!g.keep) DestroyNow(g);
            activeScene = name;
            // No scene asset is loaded here. Instead, a single root object named after the scene
            // gets the script type named after the scene plus "Main", or failing that the scene
            // name itself.
            sceneScript = SceneType(name + "Main") ?? SceneType(name);
            var root = new GameObject(name);
            if (sceneScript != null) root.AddComponent(sceneScript);
            else Debug.LogError("No script for scene " + name);
            foreach (AsyncOperation op in activating) { op.progress = 1f; op.isDone = true; }
            activating.Clear();
        }

        static bool assembliesLoaded;
        static Type SceneType(string name)
        {
            Type Search() => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false))
                .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
            Type found = Search();
            if (found != null || assembliesLoaded) return found;
            assembliesLoaded = true;
            foreach (string dll in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
            return Search();
        }
    }
}
