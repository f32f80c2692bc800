// Stand-in for Unity's player loop. Not Unity: the host (the player, or a test) drives it. It keeps
// the scene's objects, runs RuntimeInitializeOnLoadMethod methods, Awake/OnEnable/Start/Update/
// LateUpdate/OnGUI, coroutines, Destroy at the end of the frame and scene loads, on a fixed time step
// so that runs repeat.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step adds exactly this to the clocks, unlike Unity, where deltaTime follows the
        /// measured frame time.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        private static List<GameObject> objects = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        internal static bool buildingPrefab;

        /// <summary>The host builds the scene of this name: its objects, components and inspector values.</summary>
        public static Action<string> SceneBuilder;

        public static string SceneName { get; private set; } = "";

        public static bool QuitRequested { get; internal set; }

        /// <summary>Unity links the iOS plugins' native code into the player as "__Internal": here that is the
        /// native stand-in built beside the program (stubs/Plugins/Native).</summary>
        static Engine()
        {
            System.Runtime.Loader.AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) => name == "__Internal"
                ? System.Runtime.InteropServices.NativeLibrary.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "libInternal.so"))
                : IntPtr.Zero;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static List<GameObject> SceneObjects()
        {
            return objects.Where(o => !o.destroyed).ToList();
        }

        /// <summary>Builds an asset (a prefab): not in the scene, no Awake, no Update; Instantiate copies it.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            buildingPrefab = true;
            try
            {
                return new GameObject(name, components);
            }
            finally
            {
                buildingPrefab = false;
            }
        }

        /// <summary>Clears the scene, time, input and the recorded calls, as a new start of the program.</summary>
        public static void Reset()
        {
            foreach (Component c in objects.SelectMany(g => g.components)) c.destroyed = true;
            foreach (GameObject go in objects) go.destroyed = true;
            objects = new List<GameObject>();
            destroyQueue.Clear();
            pendingScene = null;
            QuitRequested = false;
            SceneName = "";
            Time.Reset();
            Input.Reset();
            GUILayout.Reset();
            Resources.Reset();
            AndroidJavaObject.Reset();
            Social.Reset();
            iOS.NotificationServices.Reset();
            WWW.Requests.Clear();
            ScreenCapture.Reset();
            PlayerPrefs.Load();
        }

        /// <summary>Runs the RuntimeInitializeOnLoadMethod methods of the assembly, then builds the scene.</summary>
        public static void Start(Assembly assembly, string scene)
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
            var init = assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(x => x.a != null).ToList();
            foreach (var x in init.Where(x => x.a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad)) Call(x.m, null, null);
            LoadScene(scene);
            foreach (var x in init.Where(x => x.a.loadType == RuntimeInitializeLoadType.AfterSceneLoad)) Call(x.m, null, null);
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        internal static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(go);
            SceneName = name;
            SceneBuilder?.Invoke(name);
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, OnGUI, screenshots, destroys, a scene load.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Invoke(b, "Start", null);
            }
            // No FixedUpdate is ever sent, unlike Unity, which calls it on its fixed physics step.
            foreach (MonoBehaviour b in Live()) if (b.started) Invoke(b, "Update", null);
            foreach (MonoBehaviour b in Live())
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (!c.done && c.Ready()) Advance(c);
            foreach (MonoBehaviour b in Live()) if (b.started) Invoke(b, "LateUpdate", null);
            do
            {
                GUILayout.BeginPass();
                foreach (MonoBehaviour b in Live()) if (b.started) Invoke(b, "OnGUI", null);
            } while (GUILayout.EndPass());
            ScreenCapture.EndOfFrame();
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        /// <summary>The app goes to the background (true) or comes back (false): each script's OnApplicationPause hears it.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Live()) Invoke(b, "OnApplicationPause", paused);
        }

        /// <summary>The app ends: each script's OnApplicationQuit hears it.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Live()) Invoke(b, "OnApplicationQuit", null);
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Runs frames until nothing is due within two seconds of game time (at most a minute).</summary>
        public static int RunUntilIdle()
        {
            int n = 0;
            do
            {
                WWW.Settle();
                Step();
                n++;
            } while (Busy && n < 3600 && !QuitRequested);
            return n;
        }

        private static bool Busy => pendingScene != null || destroyQueue.Count > 0 || Live().Any(b => !b.started) || Live().Any(b => b.coroutines.Any(c => !c.done && c.Soon()));

        private static List<MonoBehaviour> Live()
        {
            return SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed && b.enabled && b.awoken)).ToList();
        }

        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            Invoke(c, "Awake", null);
            if (b.enabled && !b.destroyed) Invoke(c, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || c.destroyed) continue;
                if (nowActive && !b.awoken) Awaken(b);
                else if (b.awoken && b.enabled) Invoke(b, nowActive ? "OnEnable" : "OnDisable", null);
                if (!nowActive && b is MonoBehaviour m) m.StopAllCoroutines();
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
        }

        internal static void DestroyLater(Object o)
        {
            if (!ReferenceEquals(o, null) && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) Retire(c);
                go.destroyed = true;
                go.transform.SetParent(null, false);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                Retire(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        private static void Retire(Component c)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (b.enabled && c.gameObject.activeInHierarchy) Invoke(c, "OnDisable", null);
                Invoke(c, "OnDestroy", null);
            }
            if (c is MonoBehaviour m) m.StopAllCoroutines();
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is Component comp)
            {
                GameObject copy = (GameObject)Clone(comp.gameObject, parent);
                return copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            if (!(original is GameObject source)) return original.Copy();
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.transform.SetParent(parent, false);
            foreach (Component c in map.Values.OfType<Component>().ToList()) Remap(c, map);
            foreach (GameObject go in map.Values.OfType<GameObject>().ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Awaken(c);
            return root;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(map.Count > 0 ? source.name : source.name + "(Clone)");
            go.layer = source.layer;
            go.tag = source.tag;
            go.components = new List<Component>();
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component n = (Component)c.Copy();
                n.gameObject = go;
                if (n is Behaviour b) b.awoken = b.started = false;
                if (n is MonoBehaviour m) m.coroutines = new List<Coroutine>();
                if (n is Transform t) t.children = new List<Transform>();
                go.components.Add(n);
                map[c] = n;
            }
            Transform tr = go.transform;
            tr.parentTransform = null;
            foreach (Transform child in source.transform) CopyTree(child.gameObject, map).transform.SetParent(tr, false);
            if (!source.activeSelf) go.SetActive(false);
            return go;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    // Only fields holding one Object or an Object array are pointed at the copies;
                    // a List of objects keeps pointing at the originals, unlike Unity, which
                    // remaps references inside serialized lists as well.
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Object[] arr && arr.Any(a => a != null && map.ContainsKey(a)))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr[i] != null && map.TryGetValue(arr[i], out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls the component's method of that name, public or not, as Unity's messages do.</summary>
        internal static bool Invoke(Component c, string name, object arg)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return false;
            Call(m, c, arg);
            return true;
        }

        private static void Call(MethodInfo m, object target, object arg)
        {
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                object r = m.Invoke(target, args);
                // Any invoked message that returns an IEnumerator becomes a coroutine here, Awake
                // included, unlike Unity, where Awake cannot be one.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                    c.stack.Clear();
                }
                if (!moved)
                {
                    c.stack.TryPop(out _);
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                if (top.Current is IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                c.Wait(top.Current);
                return;
            }
            c.owner.coroutines.Remove(c);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1;

        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }
}
