// Stand-in for Unity's player loop: frames, lifecycle messages, SendMessage, coroutines, Invoke, Destroy, the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Host
    {
        public static string persistentDataPath, streamingAssetsPath, dataPath;
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static bool quitRequested;
        public static bool echo;
        public static List<string> log = new List<string>();
        public static List<string> openedUrls = new List<string>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Action[] levels = new Action[0]; // what builds each scene of the build, handed in by the host
        internal static int levelToLoad = -1;

        /// <summary>
        /// Each Frame adds this fixed step, times timeScale, to game time and the bare step to
        /// unscaled time, so time never depends on how long a frame really took, unlike Unity.
        /// </summary>
        internal const double step = 0.05;
        internal static double time, unscaled;
        internal static int frameCount;
        internal static HashSet<GameObject> objects = new HashSet<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Routine> coroutines = new List<Routine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static List<WWW> pending = new List<WWW>();
        internal static HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
        internal static Application.LogCallback logCallback;
        static bool inLogCallback;

        internal class Routine { public MonoBehaviour owner; public string name; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public double until; public int frame; public bool done; }
        internal class Invocation { public MonoBehaviour owner; public string name; public double due; public float rate; }

        public static void Frame()
        {
            if (pending.Count > 0)
            {
                // A frame here blocks, up to 15 seconds, until outstanding WWW requests finish,
                // and marks done those that did; in Unity a frame never waits on a download.
                Task.WaitAll(pending.Select(w => w.task).ToArray(), 15000);
                foreach (var w in pending.ToArray()) if (w.task.IsCompleted) { w.done = true; pending.Remove(w); }
            }
            frameCount++;
            time += step * Time.timeScale;
            unscaled += step;
            keysThisFrame = new HashSet<KeyCode>(keysDown);
            keysDown.Clear();
            var mbs = behaviours.ToArray();
            foreach (var b in mbs) if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (var b in mbs) if (b.live && b.started && !b.destroyed) Call(b, "Update");
            foreach (var c in coroutines.ToArray()) if (!(c.wait is WaitForEndOfFrame) && Ready(c)) Step(c);
            foreach (var i in invokes.ToArray())
            {
                if (i.due > time + 1e-6 || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.due += Math.Max(i.rate, 1e-4);
                if (!i.owner.destroyed && !CallMethod(i.owner, i.name))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
            }
            foreach (var b in mbs) if (b.live && b.started && !b.destroyed) Call(b, "LateUpdate");
            foreach (var c in coroutines.ToArray()) if (c.wait is WaitForEndOfFrame) Step(c);
            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= time + 1e-6) { destroyQueue.Remove(d); Kill(d.Key, false); }
            if (levelToLoad >= 0) LoadLevel();
            keysThisFrame.Clear();
        }

        // Application.LoadLevel at the end of its frame: the scene's objects go (assets stay), then the scene is built again.
        static void LoadLevel()
        {
            int index = levelToLoad;
            levelToLoad = -1;
            if (index >= levels.Length) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (var g in objects.ToArray())
                if (g.transform != null && g.transform._parent == null && g != Prefab.holder) Kill(g, false);
            levels[index]();
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static bool RunUntil(Func<bool> done, int maxFrames = 2000)
        {
            for (int i = 0; i < maxFrames && !done(); i++) Frame();
            return done();
        }

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); pending.Clear();
            log.Clear(); keysDown.Clear(); keysThisFrame.Clear(); openedUrls.Clear();
            quitRequested = false; levelToLoad = -1; levels = new Action[0]; time = unscaled = 0; frameCount = 0; Time.timeScale = 1; logCallback = null;
            PlayerPrefs.Drop(); Random.Reseed();
        }

        // ---- lifecycle ----
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Methods(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out var ms)) return ms;
            var list = new List<MethodInfo>();
            for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (var m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            return methodCache[(t, name)] = list.ToArray();
        }

        static void Call(MonoBehaviour b, string name) { CallMethod(b, name); }

        // Calls a parameterless method by name; returns whether one was found.
        internal static bool CallMethod(MonoBehaviour b, string name)
        {
            foreach (var m in Methods(b.GetType(), name))
                if (m.GetParameters().Length == 0) { Invoke(b, m, null, name); return true; }
            return false;
        }

        static void Invoke(MonoBehaviour b, MethodInfo m, object[] args, string name)
        {
            try
            {
                if (m.Invoke(b, args) is IEnumerator e) StartCoroutine(b, e, name);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
            catch (ArgumentException ex) { Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": " + ex.Message); }
        }

        internal static void Refresh(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) return;
            bool act = c.go.activeInHierarchy;
            var mb = b as MonoBehaviour;
            if (act && !b.awoken) { b.awoken = true; if (mb != null) Call(mb, "Awake"); }
            if (b.destroyed) return;
            bool live = act && b.enabled;
            if (live != b.live) { b.live = live; if (mb != null) Call(mb, live ? "OnEnable" : "OnDisable"); }
            if (!c.go.activeInHierarchy) coroutines.RemoveAll(r => r.owner == b);
        }

        internal static void RefreshTree(GameObject g)
        {
            if (g == null) return;
            foreach (var c in g.comps.ToArray()) Refresh(c);
            foreach (var t in g.transform.children.ToArray()) RefreshTree(t.go);
        }

        internal static Component AddComponent(GameObject g, Type type, int depth)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.comps.Add(c);
            if (c is MonoBehaviour m) behaviours.Add(m);
            // Unlike Unity, which leaves unassigned fields null, adding a component fills each
            // public GameObject or Component field that is still null with a new child object
            // named after the field, two levels deep: a GameObject field gets the child, a
            // Transform or Component field gets the child's transform, and any other component
            // type gets a new component of that type on the child; readonly fields and abstract
            // types other than Component are skipped.
            if (depth < 2)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var ft = f.FieldType;
                    if (f.IsInitOnly || f.GetValue(c) != null || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))) continue;
                    if (ft.IsAbstract && ft != typeof(Component)) continue;
                    var child = new GameObject(f.Name);
                    child.transform._parent = g.transform;
                    g.transform.children.Add(child.transform);
                    object v = ft == typeof(GameObject) ? child : ft == typeof(Transform) ? child.transform : ft == typeof(Component) ? (object)child.transform : AddComponent(child, ft, depth + 1);
                    f.SetValue(c, v);
                }
            Refresh(c);
            return c;
        }

        internal static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType || f.IsInitOnly && !f.FieldType.IsArray) continue;
                    var v = f.GetValue(c);
                    var n = Remap(v, map);
                    if (!ReferenceEquals(v, n)) f.SetValue(c, n);
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var k) ? k : v;
            if (v is Array a && a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Remap(x, map));
                return n;
            }
            return v;
        }

        internal static void Kill(Object o, bool immediate)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.children.ToArray()) Kill(t.go, immediate);
                foreach (var c in g.comps.ToArray()) KillComponent(c);
                g.transform._parent?.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c) { KillComponent(c); c.go?.comps.Remove(c); }
            else o.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
                if (b.awoken) Call(b, "OnDestroy");
                behaviours.Remove(b);
                coroutines.RemoveAll(r => r.owner == b);
                invokes.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }

        // ---- SendMessage ----
        internal static void Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            if (g == null) throw new NullReferenceException();
            bool found = false;
            foreach (var c in g.comps.ToArray())
            {
                if (!(c is MonoBehaviour b) || c.destroyed) continue;
                MethodInfo pick = null;
                foreach (var m in Methods(b.GetType(), name))
                {
                    var ps = m.GetParameters();
                    if (hasArg ? ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)) : ps.Length == 0) { pick = m; break; }
                    pick = pick ?? m;
                }
                if (pick == null) continue;
                found = true;
                var pars = pick.GetParameters();
                object[] args = null;
                if (pars.Length == 1)
                {
                    var pt = pars[0].ParameterType;
                    args = new[] { hasArg && arg != null ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null };
                }
                Invoke(b, pick, args, name);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (owner.go != null && !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, name = name };
            r.stack.Push(e);
            coroutines.Add(r);
            Step(r);
            return new Coroutine { routine = r };
        }

        static bool Ready(Routine r)
        {
            var w = r.wait;
            if (r.frame == frameCount) return false;
            if (w is WaitForSeconds) return time + 1e-6 >= r.until;
            if (w is WWW www) return www.isDone;
            if (w is Coroutine co) return co.routine.done;
            return true;
        }

        static void Step(Routine r)
        {
            if (r.owner.destroyed || !coroutines.Contains(r)) { End(r); return; }
            while (r.stack.Count > 0)
            {
                var e = r.stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { LogException(ex); End(r); return; }
                if (!moved) { r.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator inner) { r.stack.Push(inner); continue; }
                r.wait = y;
                r.frame = frameCount;
                if (y is WaitForSeconds s) r.until = time + s.seconds;
                return;
            }
            End(r);
        }

        static void End(Routine r) { r.done = true; coroutines.Remove(r); }

        // ---- log ----
        internal static void Write(string line, string condition, string stack, LogType type)
        {
            log.Add(line);
            if (echo) Console.Out.WriteLine(line);
            if (logCallback == null || inLogCallback) return;
            inLogCallback = true;
            try { logCallback(condition, stack, type); }
            catch (Exception ex) { log.Add("Exception: " + ex.GetType().Name + ": " + ex.Message); }
            finally { inLogCallback = false; }
        }

        internal static void LogException(Exception ex)
        {
            var cond = ex.GetType().Name + ": " + ex.Message;
            Write("Exception: " + cond, cond, ex.StackTrace ?? "", LogType.Exception);
        }
    }
}
