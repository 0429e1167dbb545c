// Stand-in for the Unity player itself: scenes, the frame loop and life cycle (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause), coroutines, Instantiate's deep copy and
// deferred Destroy. The host (example/) drives it: it registers scene builders, runs frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int STEP_MS = 50;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static List<Action> later = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string sPendingScene;
        static AsyncOperation pendingOp;
        static bool bBuilding;

        internal static long frame;
        internal static double time, unscaledTime;
        internal static float timeScale = 1f;

        public static string sceneName;
        public static bool bQuit;
        public static readonly List<string> log = new List<string>();
        public static readonly List<string> errors = new List<string>();
        public static bool bEcho = true;

        /// Everything back to a player that has just started: no objects, no scenes, time zero.
        public static void Reset()
        {
            roots.Clear(); scenes.Clear(); destroyQueue.Clear(); routines.Clear(); later.Clear();
            keysDown.Clear(); axes.Clear(); log.Clear(); errors.Clear();
            sPendingScene = null; pendingOp = null; bBuilding = false; sceneName = null; bQuit = false;
            frame = 0; time = 0; unscaledTime = 0; timeScale = 1f;
            Resources.assets.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            HedgehogTeam.EasyTouch.EasyTouch.Clear();
            Stand.Reset();
        }

        public static void Print(string line)
        {
            log.Add(line);
            if (bEcho) Console.WriteLine(line);
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        public static void LoadScene(string name)
        {
            foreach (var go in roots.Where(g => !g.bKeep).ToList()) DestroyNow(go);
            sceneName = name;
            bBuilding = true;
            try { scenes[name](); }
            finally { bBuilding = false; }
            foreach (var go in roots.ToList()) WakeTree(go);
        }

        internal static AsyncOperation RequestScene(string name)
        {
            sPendingScene = name;
            return pendingOp = new AsyncOperation();
        }

        /// Runs at a moment after the current frame; stand-ins use it for answers that come later.
        public static void Later(Action action) { later.Add(action); }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        public static void Run(double seconds)
        {
            long frames = (long)Math.Round(seconds * 1000 / STEP_MS);
            for (long i = 0; i < frames && !bQuit; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Every frame here lasts exactly STEP_MS, so 50 ms gives 0.05 s of unscaled time and
            // 0.05 × timeScale of game time; in Unity, frame length follows the real time each
            // frame takes.
            double dt = STEP_MS / 1000.0;
            time += dt * timeScale;
            unscaledTime += dt;

            if (sPendingScene != null)
            {
                string name = sPendingScene;
                sPendingScene = null;
                LoadScene(name);
                pendingOp.isDone = true;
                pendingOp.progress = 1f;
            }

            var now = later;
            later = new List<Action>();
            foreach (var a in now) Guard(a);

            foreach (var b in Live()) if (!b.bStarted && b.bEnabled && b.go.activeInHierarchy) { b.bStarted = true; Send(b, "Start"); }
            foreach (var b in Live()) if (b.bStarted && b.bEnabled && b.go.activeInHierarchy) Send(b, "Update");
            RunRoutines();
            DG.Tweening.DOTween.Tick((float)(dt * timeScale), (float)dt);
            foreach (var b in Live()) if (b.bStarted && b.bEnabled && b.go.activeInHierarchy) Send(b, "LateUpdate");

            var dead = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in dead) DestroyNow(o);
            keysDown.Clear();
        }

        /// The app goes to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            foreach (var b in Live()) Send(b, "OnApplicationPause", paused);
        }

        /// The app closes: every object unloads, as when the player stops.
        public static void Shutdown()
        {
            // No OnApplicationQuit is sent here; at quit, Unity sends it to behaviours before they
            // receive OnDisable and OnDestroy.
            foreach (var go in roots.ToList()) DestroyNow(go);
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (t.go.bDestroyed) continue;
                yield return t.go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return SceneObjects().ToList().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.comps.OfType<MonoBehaviour>().ToList()).Where(b => b.bAwoken && !b.bDestroyed).ToList();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        internal static void Send(Behaviour b, string message, params object[] args)
        {
            var m = FindMethod(b.GetType(), message);
            if (m == null) return;
            Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : args));
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                errors.Add(e.ToString());
                Print("[error] " + e);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (bBuilding) return;
            bool now = go.activeInHierarchy;
            if (now && !was) WakeTree(go);
            else if (!now && was) SleepTree(go, go);
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.comps.ToList()) Wake(c);
            foreach (var t in go.transform.children.ToList()) WakeTree(t.go);
        }

        internal static void Wake(Component c)
        {
            if (bBuilding || !(c is Behaviour b) || b.bDestroyed) return;
            if (!b.bAwoken) { b.bAwoken = true; Send(b, "Awake"); }
            if (b.bEnabled && !b.bDestroyed && b.go.activeInHierarchy && !b.bLive) { b.bLive = true; Send(b, "OnEnable"); }
        }

        static void SleepTree(GameObject go, GameObject top)
        {
            if (go != top && !go.bActive) return;
            foreach (var b in go.comps.OfType<Behaviour>().ToList())
            {
                if (b.bLive) { b.bLive = false; Send(b, "OnDisable"); }
                StopRoutines(b as MonoBehaviour, null);
            }
            foreach (var t in go.transform.children.ToList()) SleepTree(t.go, top);
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.bDestroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) SleepTree(go, go);
                Kill(go);
                if (go.transform.parentT is null) roots.Remove(go); else go.transform.parentT.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.bLive) { b.bLive = false; Send(b, "OnDisable"); }
                if (c is Behaviour d && d.bAwoken) Send(d, "OnDestroy");
                StopRoutines(c as MonoBehaviour, null);
                c.bDestroyed = true;
                c.go.comps.Remove(c);
            }
            else obj.bDestroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (var c in go.comps.ToList())
            {
                if (c is Behaviour b && b.bAwoken) Send(b, "OnDestroy");
                StopRoutines(c as MonoBehaviour, null);
                c.bDestroyed = true;
            }
            foreach (var t in go.transform.children.ToList()) Kill(t.go);
            go.bDestroyed = true;
        }

        #region Coroutines
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, sName = name };
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.go.name + "' is inactive!");
                c.bDone = true;
                return c;
            }
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            if (owner is null) return;
            foreach (var c in routines) if (c.owner == owner && (name == null || c.sName == name)) c.bDone = true;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { c.bDone = true; return; }
            c.wait = c.routine.Current;
            c.iFrame = frame;
            if (c.wait is WaitForSeconds w) c.fResume = time + w.seconds;
            else if (c.wait is WaitForSecondsRealtime r) c.fResume = unscaledTime + r.seconds;
        }

        static void RunRoutines()
        {
            foreach (var c in routines.ToList())
            {
                if (c.bDone) continue;
                if (c.owner.bDestroyed || !c.owner.go.activeInHierarchy) { c.bDone = true; continue; }
                bool ready;
                switch (c.wait)
                {
                    case WaitForSeconds w: ready = time >= c.fResume - 1e-6; break;
                    case WaitForSecondsRealtime r: ready = unscaledTime >= c.fResume - 1e-6; break;
                    case Coroutine inner: ready = inner.bDone; break;
                    case AsyncOperation op: ready = op.isDone; break;
                    // Any other yielded value resumes on the next frame here; in Unity, WaitUntil
                    // waits for its predicate, and WaitForEndOfFrame resumes at the end of the
                    // current frame.
                    default: ready = frame > c.iFrame; break;
                }
                if (ready) Step(c);
            }
            routines.RemoveAll(c => c.bDone);
        }
        #endregion

        #region Instantiate
        internal static T Clone<T>(T original) where T : Object
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(src, null, map, pairs);
            foreach (var (a, b) in pairs) CopyFields(a, b, map);
            roots.Add(copy);
            WakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(parent is null ? src.name + "(Clone)" : src.name, false) { bActive = src.bActive, tag = src.tag };
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.localRotation = src.transform.localRotation;
            if (!(parent is null)) { dst.transform.parentT = parent; parent.children.Add(dst.transform); }
            foreach (var c in src.comps)
            {
                if (c is Transform || c.bDestroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = dst;
                dst.comps.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var t in src.transform.children) CopyTree(t.go, dst.transform, map, pairs);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, serialized or not. Values that are not engine
            // objects, including Lists, plain class instances and arrays of other element types,
            // are shared by reference between original and clone. Unity copies only serialized
            // fields and gives the clone its own copies of serialized lists, arrays and classes.
            for (var t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
            if (src is Behaviour b) ((Behaviour)dst).bEnabled = b.bEnabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var m)) return m;
            if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
        #endregion
    }
}
