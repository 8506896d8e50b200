// Stand-in for the Unity engine: the object registry, player loop, coroutines, Instantiate, scenes and assets,
// plus the host-only API (UnityEngine.Engine) that steps frames and sets up scenes, assets and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // ---------------- host API ----------------

        // Exceptions thrown by game code called from the engine (logged and swallowed, as Unity does).
        public static readonly List<Exception> Exceptions = new List<Exception>();
        // URLs passed to Application.OpenURL, and whether Application.Quit was called.
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; internal set; }
        // Debug.isDebugBuild: a development build (as in the editor) unless the host says it is a release build.
        public static bool DebugBuild = true;

        public static string PersistentDataPath
        {
            // Unless the host sets it, the data path is a folder named unity-standin-data under
            // the system temp directory, created on first read, rather than Unity's
            // per-application folder.
            get { return persistentDataPath ?? DefaultDataPath(); }
            set { persistentDataPath = value; }
        }

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }


        public static void RegisterResource(string path, Object asset)
        {
            path = NormalizePath(path);
            GameObject g = GameObjectOf(asset);
            if (g != null) MarkAsset(g);
            resources.RemoveAll(r => string.Equals(r.Key, path, StringComparison.OrdinalIgnoreCase));
            resources.Add(new KeyValuePair<string, Object>(path, asset));
        }

        // Every GameObject made inside build is a prefab asset: outside the world, never awoken or updated.
        public static GameObject CreatePrefab(Func<GameObject> build)
        {
            creatingAssets++;
            try { return build(); }
            finally { creatingAssets--; }
        }

        public static void SetMouse(Vector2 position, bool leftButton) { Input.nextMouse = position; Input.nextButtons[0] = leftButton; }
        public static void PressKey(char c)
        {
            KeyCode k = Input.KeyOf(c);
            if (k != KeyCode.None) Input.nextKeys.Add(k);
            Input.nextString.Append(c);
        }

        // Runs one frame of deltaSeconds (unscaled).
        public static void Step(float deltaSeconds)
        {
            beforeEndOfFrame = true;
            try
            {
                Time.frameCount++;
                // deltaTime is the step times timeScale with no upper limit, unlike Unity, which
                // caps it at Time.maximumDeltaTime. Step(1f) at a timeScale of 1 gives a deltaTime
                // of 1, and Step(0.5f) at a timeScale of 0.5 gives 0.25.
                Time.deltaTime = deltaSeconds * Time.timeScale;
                Time.timeD += Time.deltaTime;
                ProcessSceneLoads();
                Input.BeginFrame();
                FlushAwake();

                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (!mb.started && mb.awoken && mb.m_Enabled && Alive(mb) && mb.m_GameObject.activeInHierarchy)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                }
                // Step sends only Start, Update and LateUpdate. It calls no FixedUpdate, OnGUI or
                // rendering callbacks, which Unity's player loop does call, so code placed in
                // those never runs here.
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started && mb.m_Enabled && Alive(mb) && mb.m_GameObject.activeInHierarchy) Call(mb, "Update");
                }
                RunCoroutines(false);
                RunClipEvents();
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started && mb.m_Enabled && Alive(mb) && mb.m_GameObject.activeInHierarchy) Call(mb, "LateUpdate");
                }
                beforeEndOfFrame = false;
                RunCoroutines(true);
                ProcessDestroyQueue();
                Input.EndFrame();
                coroutines.RemoveAll(c => c.done);
                Compact();
            }
            finally
            {
                beforeEndOfFrame = false;
            }
        }

        // Drops every object, registration and piece of state the stand-in keeps.
        public static void Reset()
        {
            foreach (GameObject g in live)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            live.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingAwake.Clear();
            clipQueue.Clear();
            deferDepth = 0;
            creatingAssets = 0;
            resources.Clear();
            sceneBuilders.Clear();
            pendingScene = null;
            asyncOps.Clear();
            activeScene = new Scene("");
            Exceptions.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            persistentDataPath = null;
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            Application.backgroundLoadingPriority = ThreadPriority.Normal;
            Facebook.Unity.FB.IsInitialized = false;
        }

        // ---------------- internals ----------------

        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly List<ClipCall> clipQueue = new List<ClipCall>();
        static readonly List<KeyValuePair<string, Object>> resources = new List<KeyValuePair<string, Object>>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static string persistentDataPath;
        internal static Scene activeScene = new Scene("");
        static int deferDepth;
        static int creatingAssets;
        // Inside a Step, before its end-of-frame point: a WaitForEndOfFrame yielded now resumes in this frame.
        static bool beforeEndOfFrame;

        sealed class ClipCall
        {
            public Animator animator;
            public double time;
            public string method;
            public object arg;
        }

        static string DefaultDataPath()
        {
            string p = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin-data");
            System.IO.Directory.CreateDirectory(p);
            return p;
        }

        internal static void Register(GameObject g)
        {
            if (creatingAssets > 0) g.isAsset = true;
            live.Add(g);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject g in live.ToArray())
            {
                if (!g.destroyed && !g.isAsset) yield return g;
            }
        }

        internal static IEnumerable<Object> FindLiveObjects(Type type)
        {
            foreach (GameObject g in LiveObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour b) || b.m_Enabled)) yield return c;
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in LiveObjects())
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour mb && !c.destroyed) list.Add(mb);
                }
            }
            return list;
        }

        static bool Alive(Component c) { return !Object.IsNull(c); }

        // The GameObject itself, or the one a component sits on.
        static GameObject GameObjectOf(Object o) { return o as GameObject ?? (o as Component)?.m_GameObject; }

        static void Compact() { live.RemoveAll(g => g.destroyed); }

        internal static void MarkAsset(GameObject g)
        {
            foreach (GameObject n in Subtree(g)) n.isAsset = true;
        }

        internal static List<GameObject> Subtree(GameObject g)
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                list.Add(t.m_GameObject);
                foreach (Transform c in t.children) Walk(c);
            }
            Walk(g.m_Transform);
            return list;
        }

        internal static List<GameObject> ActiveSubtree(GameObject g)
        {
            return Subtree(g).FindAll(n => n.activeInHierarchy);
        }

        internal static void ApplyActivation(GameObject g, List<GameObject> before)
        {
            var was = new HashSet<GameObject>(before);
            foreach (GameObject n in Subtree(g))
            {
                bool now = n.activeInHierarchy;
                if (was.Contains(n) && !now)
                {
                    foreach (Component c in n.components.ToArray())
                    {
                        if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                        StopCoroutines(mb);
                        Disable(mb);
                    }
                }
                else if (!was.Contains(n) && now)
                {
                    foreach (Component c in n.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !c.destroyed) WakeOrDefer(mb);
                    }
                }
            }
        }

        static void WakeOrDefer(MonoBehaviour mb)
        {
            if (deferDepth > 0) pendingAwake.Add(mb);
            else Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!Alive(mb) || !mb.m_GameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && Alive(mb) && mb.m_GameObject.activeInHierarchy) Enable(mb);
        }

        static void Enable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled) return;
            mb.onEnableCalled = true;
            Call(mb, "OnEnable");
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        static void FlushAwake()
        {
            if (deferDepth > 0) return;
            while (pendingAwake.Count > 0)
            {
                MonoBehaviour[] list = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (MonoBehaviour mb in list) Wake(mb);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || !Alive(mb) || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Enable(mb);
            else Disable(mb);
        }

        internal static Component AddComponent(GameObject g, Type type, bool wake)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a component type.");
                return null;
            }
            Component c = Create(type);
            c.m_GameObject = g;
            Serialization.ApplyDefaults(c, 0);
            g.components.Add(c);
            if (wake && c is MonoBehaviour mb) WakeOrDefer(mb);
            return c;
        }

        static Component Create(Type type)
        {
            try { return (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        internal static void CollectInChildren(GameObject g, Type type, bool firstOnly, List<Component> result)
        {
            if (!g.ActiveChain()) return;
            foreach (Component c in g.components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    result.Add(c);
                    if (firstOnly) return;
                }
            }
            foreach (Transform t in g.m_Transform.children.ToArray())
            {
                CollectInChildren(t.m_GameObject, type, firstOnly, result);
                if (firstOnly && result.Count > 0) return;
            }
        }

        // ---- messages ----

        // The first method of that name declared while walking up from the runtime type (argCount -1: one
        // parameter preferred, else none).
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo none = null, one = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && none == null) none = m;
                    if (n == 1 && one == null) one = m;
                }
                found = argCount == 0 ? none : one ?? none;
            }
            methodCache[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            return m == null ? null : Invoke(m, mb, null);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine(e.ToString());
        }

        internal static void SendMessage(GameObject g, string methodName, object value)
        {
            if (Object.IsNull(g)) return;
            int receivers = 0;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), methodName, -1);
                if (m == null) continue;
                receivers++;
                Invoke(m, mb, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (receivers == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("Coroutine continue failure: the routine is null."); return null; }
            if (!Alive(owner) || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Run(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner) c.done = true;
            }
        }

        static void Run(Coroutine co)
        {
            bool moved;
            try { moved = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); co.done = true; return; }
            if (co.done) return;
            if (!moved) { co.done = true; return; }
            object y = co.routine.Current;
            co.waitFrame = Time.frameCount + 1;
            co.waitTime = double.NegativeInfinity;
            co.endOfFrame = false;
            // Only WaitForSeconds and WaitForEndOfFrame are told apart here. null and any other
            // yielded value, a nested coroutine or custom yield instruction included, resume on
            // the next frame. Unity instead waits until a yielded coroutine finishes or a custom
            // yield instruction stops waiting.
            if (y is WaitForSeconds w) co.waitTime = Time.timeD + w.seconds;
            else if (y is WaitForEndOfFrame)
            {
                co.endOfFrame = true;
                co.waitFrame = beforeEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = coroutines[i];
                if (co.done) continue;
                if (!Alive(co.owner) || !co.owner.m_GameObject.activeInHierarchy) { co.done = true; continue; }
                bool ready;
                if (endOfFrame) ready = co.endOfFrame && Time.frameCount >= co.waitFrame;
                else if (co.endOfFrame) ready = false;
                else ready = Time.frameCount >= co.waitFrame && Time.timeD + 1e-6 >= co.waitTime;
                if (ready) Run(co);
            }
        }

        // ---- animator clip events ----

        internal static void QueueClipEvent(Animator animator, float delay, string method, object arg)
        {
            clipQueue.Add(new ClipCall { animator = animator, time = Time.timeD + delay, method = method, arg = arg });
        }

        static void RunClipEvents()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                ClipCall due = clipQueue.Find(c => Time.timeD + 1e-6 >= c.time);
                if (due == null) return;
                clipQueue.Remove(due);
                if (!Object.IsNull(due.animator)) SendMessage(due.animator.m_GameObject, due.method, due.arg);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (GameObjectOf(obj)?.isAsset == true)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
        }

        static void ProcessDestroyQueue()
        {
            for (int guard = 0; guard < 1000; guard++)
            {
                int i = destroyQueue.FindIndex(e => Time.timeD + 1e-6 >= e.Value);
                if (i < 0) return;
                Object o = destroyQueue[i].Key;
                destroyQueue.RemoveAt(i);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject g)
            {
                List<GameObject> nodes = Subtree(g);
                foreach (GameObject n in nodes)
                {
                    foreach (Component c in n.components.ToArray())
                    {
                        if (c is MonoBehaviour mb) Disable(mb);
                    }
                }
                foreach (GameObject n in nodes)
                {
                    foreach (Component c in n.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.awoken && !c.destroyed) Call(mb, "OnDestroy");
                    }
                }
                g.m_Transform.m_Parent?.children.Remove(g.m_Transform);
                g.m_Transform.m_Parent = null;
                foreach (GameObject n in nodes)
                {
                    n.destroyed = true;
                    foreach (Component c in n.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour mb) StopCoroutines(mb);
                    }
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                    StopCoroutines(mb);
                }
                comp.destroyed = true;
                comp.m_GameObject?.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject g = GameObjectOf(target);
            if (g == null) return;
            g.m_Transform.root.m_GameObject.keepOnLoad = true;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = GameObjectOf(original);
            deferDepth++;
            GameObject root;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            try
            {
                root = CloneNode(src, null, map, pairs);
                root.name = src.name + "(Clone)";
                foreach (var p in pairs)
                {
                    Serialization.CopyFields(p.Key, p.Value, map);
                }
                if (position.HasValue)
                {
                    // When a position is given, the parent argument is never applied and the clone
                    // stays a root object. Unity's Instantiate with position, rotation and parent
                    // places the clone under that parent.
                    root.m_Transform.position = position.Value;
                    root.m_Transform.rotation = rotation ?? Quaternion.identity;
                }
                else if (parent != null)
                {
                    root.m_Transform.SetParent(parent, false);
                }
                foreach (var p in pairs)
                {
                    if (p.Value is MonoBehaviour mb) pendingAwake.Add(mb);
                }
            }
            finally
            {
                deferDepth--;
            }
            FlushAwake();
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneNode(GameObject src, GameObject parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name, src.m_Transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            g.tag = src.tag;
            g.layer = src.layer;
            g.m_Active = src.m_Active;
            Transform st = src.m_Transform, t = g.m_Transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            map[src] = g;
            map[st] = t;
            pairs.Add(new KeyValuePair<Component, Component>(st, t));
            if (parent != null)
            {
                t.m_Parent = parent.m_Transform;
                parent.m_Transform.children.Add(t);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = Create(c.GetType());
                n.m_GameObject = g;
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                g.components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.children) CloneNode(child.m_GameObject, g, map, pairs);
            return g;
        }

        // ---- scenes ----

        static void SceneError(string name)
        {
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        internal static void RequestLoad(string name)
        {
            if (name == null) return;
            if (!sceneBuilders.ContainsKey(name)) { SceneError(name); return; }
            pendingScene = name;
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            if (name == null) return null;
            if (!sceneBuilders.ContainsKey(name)) { SceneError(name); return null; }
            var op = new AsyncOperation { sceneName = name };
            asyncOps.Add(op);
            return op;
        }

        static void ProcessSceneLoads()
        {
            if (pendingScene != null)
            {
                string n = pendingScene;
                pendingScene = null;
                DoLoadScene(n);
            }
            foreach (AsyncOperation op in asyncOps.ToArray())
            {
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    asyncOps.Remove(op);
                    DoLoadScene(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
                else if (op.progress < 0.9f)
                {
                    // An async load moves from 0 to 0.45 to 0.9 over two Steps. It then loads on
                    // the first later Step that finds allowSceneActivation true, setting progress
                    // to 1 and isDone. Unity's progress follows the real load instead of this
                    // fixed pace.
                    op.progress = Math.Min(0.9f, op.progress + 0.45f);
                }
            }
        }

        static void DoLoadScene(string name)
        {
            foreach (GameObject g in LiveObjects())
            {
                if (g.m_Transform.m_Parent == null && !g.keepOnLoad) DestroyNow(g);
            }
            Compact();
            activeScene = new Scene(name);
            deferDepth++;
            try { sceneBuilders[name](); }
            catch (Exception e) { LogException(e); }
            finally { deferDepth--; }
            FlushAwake();
        }

        // ---- resources ----

        static string NormalizePath(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        internal static Object LoadResource(string path, Type type)
        {
            path = NormalizePath(path);
            foreach (var r in resources)
            {
                if (string.Equals(r.Key, path, StringComparison.OrdinalIgnoreCase))
                {
                    Object o = AsType(r.Value, type);
                    if (o != null) return o;
                }
            }
            return null;
        }

        internal static List<Object> LoadAllResources(string folder, Type type)
        {
            folder = NormalizePath(folder);
            var list = new List<Object>();
            foreach (var r in resources)
            {
                int slash = r.Key.LastIndexOf('/');
                string dir = slash < 0 ? "" : r.Key.Substring(0, slash);
                if (!string.Equals(dir, folder, StringComparison.OrdinalIgnoreCase)) continue;
                Object o = AsType(r.Value, type);
                if (o != null) list.Add(o);
            }
            return list;
        }

        static Object AsType(Object asset, Type type)
        {
            if (type == null || type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return null;
        }
    }

#pragma warning disable SYSLIB0050 // the Serializable and NotSerialized flags are read, as Unity's serializer does
    // Serialization defaults and Instantiate's field copy.
    static class Serialization
    {
        static readonly HashSet<Type> engineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject),
        };

        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static IEnumerable<FieldInfo> AllFields(Type type, bool stopAtEngine)
        {
            for (Type t = type; t != null && t != typeof(object) && !(stopAtEngine && engineBases.Contains(t)); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields)) yield return f;
            }
        }

        internal static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly;
        }

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        // Serialized fields of string, List<>, array or [Serializable] class type start non-null, recursively.
        internal static void ApplyDefaults(object o, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in AllFields(o.GetType(), true))
            {
                if (!IsSerialized(f)) continue;
                object v = f.GetValue(o);
                Type t = f.FieldType;
                if (v != null)
                {
                    if (IsSerializableClass(v.GetType())) ApplyDefaults(v, depth + 1);
                    continue;
                }
                if (t == typeof(string)) v = "";
                else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (IsSerializableClass(t))
                {
                    v = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(t, true)
                        : RuntimeHelpers.GetUninitializedObject(t);
                    ApplyDefaults(v, depth + 1);
                }
                if (v != null) f.SetValue(o, v);
            }
        }

        // Copies an engine component's state, and a script's serialized fields as the engine does, with references
        // into the copied hierarchy remapped; a script's other fields keep the values it was constructed with.
        internal static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            bool script = src.GetType().Assembly != typeof(Component).Assembly;
            foreach (FieldInfo f in AllFields(src.GetType(), true))
            {
                if ((script && !IsSerialized(f)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object mo) ? mo : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || v is Type) return v;
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Array a)
            {
                // A multidimensional array is only shallow-cloned here, its elements not remapped.
                // Unity's serializer does not serialize such arrays at all.
                if (a.Rank != 1) return a.Clone();
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object item in (IList)v) nl.Add(Remap(item, map));
                return nl;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                // A Dictionary field is copied entry by entry, with keys and values remapped.
                // Unity's serializer does not serialize dictionaries, so Instantiate there does
                // not carry their contents over.
                foreach (DictionaryEntry e in (IDictionary)v) nd[Remap(e.Key, map)] = Remap(e.Value, map);
                return nd;
            }
            if (IsSerializableClass(t))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                // Every field of a nested [Serializable] object is copied, private and
                // [NonSerialized] ones included. The object is made without running its
                // constructor. Unity copies only the serialized fields of such an object.
                foreach (FieldInfo f in AllFields(t, false)) f.SetValue(n, Remap(f.GetValue(v), map));
                return n;
            }
            return v;
        }
    }
}
