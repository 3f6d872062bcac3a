// Stand-in for the Unity engine's player loop: the object registry, life-cycle messages, the frame, and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation { public MonoBehaviour owner; public string method; public double time; public float repeat; }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();
        static string sceneToLoad;
        static AsyncOperation sceneOp;
        static double gameTime, fixedTime;
        static int frame;
        internal static int suspend; // > 0 while a scene is built or a copy is made: no waking yet

        // ---- registry ----
        internal static void Register(GameObject go) { roots.Add(go); }
        internal static void Register(Component c) { components.Add(c); }
        internal static void AddRoot(GameObject go) // kept in creation order
        {
            if (go.destroyed) return;
            int i = roots.FindIndex(r => r.id > go.id);
            roots.Insert(i < 0 ? roots.Count : i, go);
        }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static Component[] AllComponents() { return components.ToArray(); }
        public static List<GameObject> Roots() { return new List<GameObject>(roots); }

        // "/UI Root/Garage/Buy": names from a root down, inactive objects included.
        public static GameObject Find(string path)
        {
            string p = path.TrimStart('/');
            int cut = p.IndexOf('/');
            string first = cut < 0 ? p : p.Substring(0, cut);
            foreach (GameObject root in roots)
            {
                if (root.name != first) continue;
                if (cut < 0) return root;
                Transform t = root.transform.Find(p.Substring(cut + 1));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // ---- messages ----
        // The method of that name taking argc arguments, else one taking none (any visibility, base classes too).
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            MethodInfo none = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == argc) { found = m; break; }
                    if (n == 0 && none == null) none = m;
                }
            found = found ?? none;
            methods[key] = found;
            return found;
        }

        // Calls a method by name (any visibility, base classes too); null when there is none. Errors are logged, as the engine does.
        internal static object CallMethod(Component c, string name, object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : args) ?? m;
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (ArgumentException e) { LogException(e); }
            return m;
        }
        static void Call(Component c, string name) { CallMethod(c, name, new object[0]); }
        static void LogException(Exception e) { Debug.LogError(e.ToString()); }

        public static bool SendMessageTo(Component c, string method, params object[] args)
        {
            if (c == null) return false;
            return CallMethod(c, method, args ?? new object[0]) != null;
        }

        // Sent to the components awake on active objects.
        public static void Broadcast(string message, params object[] args)
        {
            foreach (Component c in AllComponents())
                if (!c.destroyed && c.awoken && c.gameObject.activeInHierarchy) CallMethod(c, message, args ?? new object[0]);
        }

        // ---- life cycle ----
        internal static void Wake(Component c)
        {
            // An object made by code and kept out of the scene (DontSave) wakes at once even while a scene is built.
            bool unsaved = (c.gameObject.hideFlags & HideFlags.DontSave) != 0 && c.gameObject.transform.parent == null;
            if ((suspend == 0 || unsaved) && c.gameObject.activeInHierarchy) WakeComponent(c);
        }
        static void WakeComponent(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && c.isOn && !c.enabledCalled && c.gameObject.activeInHierarchy) { c.enabledCalled = true; Call(c, "OnEnable"); }
        }
        // The project's script execution order: when a tree wakes, scripts of a lower order wake first; others are at 0.
        public static void SetExecutionOrder(Type script, int order) { executionOrder[script] = order; }

        // Awake and OnEnable down the tree, parents first, in order, by the scripts' execution order.
        internal static void WakeTree(GameObject go)
        {
            if (suspend > 0 || !go.activeInHierarchy) return;
            var all = new List<GameObject>();
            Collect(go, all);
            int order;
            foreach (Component c in all.SelectMany(g => g.components.ToArray()).OrderBy(c => executionOrder.TryGetValue(c.GetType(), out order) ? order : 0))
                WakeComponent(c);
        }
        static void SleepTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                StopCoroutines(c, r => true); // an inactive object runs no coroutines
                if (c.enabledCalled && !c.destroyed) { c.enabledCalled = false; Call(c, "OnDisable"); }
            }
            foreach (Transform child in go.transform.children.ToArray()) SleepTree(child.gameObject);
        }
        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was) return;
            if (now) WakeTree(go); else SleepTree(go);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (suspend > 0 || !b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.enabledCalled) { b.enabledCalled = true; Call(b, "OnEnable"); }
            else if (!b.enabled && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
        }

        // ---- destroying ----
        internal static void QueueDestroy(Object obj) { doomed.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) SleepTree(go);
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray()) if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                if (go.destroyed) return;
                Transform parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform); else roots.Remove(go);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    roots.Remove(g);
                    foreach (Component c in g.components) Forget(c);
                }
            }
            else obj.destroyed = true;
        }
        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, all);
        }
        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            StopCoroutines(c, r => true);
            invokes.RemoveAll(i => i.owner == (object)c);
        }

        // ---- coroutines and delayed calls ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var r = new Coroutine { owner = owner, root = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                r.done = true;
                return r;
            }
            routines.Add(r);
            Advance(r);
            return r;
        }
        internal static void StopCoroutines(Component owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine r in routines) if (r.owner == (object)owner && which(r)) r.done = true;
        }
        static void Advance(Coroutine r)
        {
            r.lastFrame = frame;
            if (Time.time < r.waitUntil - 1e-4f) return;
            bool more;
            try { more = r.root.MoveNext(); }
            catch (Exception e) { LogException(e); r.done = true; return; }
            // A yielded Coroutine or AsyncOperation is only a one-frame wait in this stub, unlike
            // Unity, which resumes the routine once that coroutine or load has finished.
            if (!more) r.done = true;
            else if (r.root.Current is WaitForSeconds) r.waitUntil = Time.time + ((WaitForSeconds)r.root.Current).seconds;
            // null and anything else: the next frame
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = gameTime + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        // ---- the frame ----
        // One frame of 1/60 s: Start of new components, FixedUpdate steps, Update, coroutines, Invoke, OnGUI, pending Destroy.
        public static void Step()
        {
            frame++;
            // Each frame here advances game time by exactly 1/60 s, unlike Unity, where a frame's
            // length follows the real time the frame took.
            float dt = 1f / 60f;
            gameTime += dt;
            Time.time = (float)gameTime;
            Time.unscaledDelta = 1f / 60f;

            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in AllComponents())
                    if (!c.started && c.enabledCalled && !c.destroyed) { c.started = true; any = true; Call(c, "Start"); }
            }

            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime + Time.fixedDeltaTime <= gameTime + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.time = (float)fixedTime;
                foreach (Component c in AllComponents()) if (c.started && c.enabledCalled && !c.destroyed) Call(c, "FixedUpdate");
            }
            Time.time = (float)gameTime;
            Time.deltaTime = dt;

            foreach (Component c in AllComponents()) if (c.started && c.enabledCalled && !c.destroyed) Call(c, "Update");

            foreach (Coroutine r in routines.ToArray())
            {
                if (r.done || r.lastFrame == frame) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                Advance(r);
            }
            routines.RemoveAll(r => r.done);

            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > gameTime + 1e-6 || !invokes.Contains(i)) continue;
                i.time += i.repeat;
                if (!i.owner.destroyed) CallMethod(i.owner, i.method, new object[0]);
            }

            // OnGUI runs once per frame here, unlike Unity, which calls it once for every GUI
            // event, layout and repaint included.
            foreach (Component c in AllComponents()) if (c.started && c.enabledCalled && !c.destroyed) Call(c, "OnGUI");
            GUI.clicked = null;

            foreach (Object d in doomed.ToArray()) { doomed.Remove(d); DestroyNow(d); }

            // The requested scene is built whole at the end of the frame that asked for it, so
            // isDone turns true within that one Step, unlike Unity, where an asynchronous load can
            // span several frames.
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                AsyncOperation op = sceneOp;
                sceneToLoad = null;
                sceneOp = null;
                LoadLevel(name);
                op.finished = true;
            }
        }

        // Frames until that much time has passed: seconds * 60 frames.
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 60.0);
            for (int i = 0; i < n; i++) Step();
        }

        // ---- scenes ----
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        internal static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            if (!scenes.ContainsKey(name)) { UnknownScene(name); return op; }
            sceneToLoad = name;
            sceneOp = op;
            return op;
        }
        static void UnknownScene(string name)
        {
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        // Destroys the roots not kept by DontDestroyOnLoad, builds the scene, then wakes it.
        public static void LoadLevel(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) { UnknownScene(name); return; }
            foreach (GameObject root in roots.ToArray()) if (!root.keepOnLoad && (root.hideFlags & HideFlags.DontSave) == 0) DestroyNow(root);
            suspend++;
            try { build(); }
            finally { suspend--; }
            foreach (GameObject root in roots.ToArray()) WakeTree(root);
        }

        // OnApplicationQuit to the components, then everything is torn down as the engine does: the scene's objects
        // before those kept by DontDestroyOnLoad.
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            foreach (GameObject root in roots.ToArray()) if (!root.keepOnLoad) DestroyNow(root);
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
        }
    }
}
