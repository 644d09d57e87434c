// Stand-in for the Unity engine: the host side that Unity itself would run. It keeps the scene,
// runs one frame at a time, loads registered scenes and takes the input that the host types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs a scene loop for scripts without Unity: each Frame advances a fixed-length frame and
    /// calls Start, then FixedUpdate with a physics step, hover and mouse messages, Update, due
    /// Invokes, coroutines, animators and OnGUI in that order, then applies queued destroys and any
    /// requested scene load. Scripts are called by method name through reflection, and exceptions
    /// they throw are caught, printed and kept in Errors so the frame carries on.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static Scene activeScene;
        internal static string pendingScene;
        static bool building;
        static int frame;
        static float fixedTime;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>The GUI labels drawn in the last frame's OnGUI.</summary>
        public static readonly List<string> Labels = new List<string>();
        /// <summary>Exceptions thrown by scripts; as in Unity, each is logged and the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

        /// <summary>Takes a built object out of the scene, to serve as a prefab for Instantiate.</summary>
        public static GameObject MakePrefab(GameObject gameObject)
        {
            roots.Remove(gameObject);
            return gameObject;
        }

        public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void Release(KeyCode key) => Input.held.Remove(key);
        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !Input.buttons[button]) Input.buttonsDown[button] = true;
            if (!pressed && Input.buttons[button]) Input.buttonsUp[button] = true;
            Input.buttons[button] = pressed;
        }

        /// <summary>Every scene object, in hierarchy order (later ones are drawn on top).</summary>
        public static List<GameObject> Objects()
        {
            var list = new List<GameObject>();
            void Add(Transform t)
            {
                list.Add(t.gameObject);
                foreach (Transform child in t.children) Add(child);
            }
            foreach (GameObject root in roots.ToList()) Add(root.transform);
            return list;
        }

        /// <summary>The components of type T on active scene objects, in hierarchy order.</summary>
        public static List<T> Active<T>() => Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        public static void Frame()
        {
            frame++;
            // deltaTime is always timeScale / 60 here, a fixed 60 frames per second, unlike Unity,
            // where it follows the measured length of each frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += 1f / 60f;
            Input.BeginFrame();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            EventSystem.current.Hover();
            Physics.MouseEvents();
            Each("Update");
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner != null) Call(invoke.owner, invoke.method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (frame > c.resumeFrame && Time.time >= c.resumeAt) Step(c);
                if (c.done) coroutines.Remove(c);
            }
            foreach (Animator animator in Active<Animator>().Where(a => a.isActiveAndEnabled))
            {
                animator.Advance(Time.deltaTime);
            }
            Labels.Clear();
            Each("OnGUI");
            Input.EndFrame();
            FlushDestroys();
            if (pendingScene != null) Load();
        }

        public static void Reset()
        {
            roots.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear();
            Labels.Clear(); Errors.Clear();
            activeScene = default; pendingScene = null; QuitRequested = false;
            frame = 0; fixedTime = 0;
            Time.timeScale = 1; Time.time = 0; Time.realtimeSinceStartup = 0; Time.deltaTime = 0;
            Input.Reset();
            EventSystem.current.hovered.Clear();
            Physics.Reset();
        }

        static List<MonoBehaviour> Behaviours() => Active<MonoBehaviour>();

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.isActiveAndEnabled) Call(b, method);
            }
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.ToList())
            {
                if (!root.keep) DestroyNow(root);
            }
            activeScene = new Scene(name, scenes[name].index);
            Console.WriteLine("[scene] " + name);
            building = true;
            try { scenes[name].build(); }
            finally { building = false; }
            foreach (GameObject root in roots.ToList()) Wake(root);
            FlushDestroys();
        }

        // Awake and OnEnable once an object is active in the scene, but not while a scene is built.
        internal static void Wake(GameObject go)
        {
            if (building || !roots.Contains(go.transform.root.gameObject) || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (b.enabledField && !b.onEnableCalled && go.activeInHierarchy) { b.onEnableCalled = true; Call(b, "OnEnable"); }
            }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.onEnableCalled).ToList())
            {
                b.onEnableCalled = false;
                Call(b, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList()) Sleep(child.gameObject);
        }

        internal static void Toggle(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour b && b.awoken && b.enabledField != b.onEnableCalled)
            {
                b.onEnableCalled = b.enabledField;
                Call(b, b.enabledField ? "OnEnable" : "OnDisable");
            }
        }

        static void FlushDestroys()
        {
            List<Object> queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object obj in queue) DestroyNow(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                Sleep(go);
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                Transform parent = go.transform.parent;
                if (parent == null) roots.Remove(go); else parent.children.Remove(go.transform);
                foreach (Component c in go.components) { if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy"); c.destroyed = true; }
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour b && b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
                if (component is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Transform parent, (Vector3 position, Quaternion rotation)? pose)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = Copy(original.transform, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            }
            building = wasBuilding;
            if (parent != null)
            {
                roots.Remove(copy);
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            if (pose != null)
            {
                copy.transform.position = pose.Value.position;
                copy.transform.rotation = pose.Value.rotation;
            }
            Wake(copy);
            return copy;
        }

        static GameObject Copy(Transform source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.gameObject.tag;
            go.SetActive(source.gameObject.activeSelf);
            go.transform.localPos = source.localPos;
            go.transform.localRot = source.localRot;
            map[source.gameObject] = go;
            map[source] = go.transform;
            foreach (Component c in source.gameObject.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.children)
            {
                GameObject childCopy = Copy(child, map);
                roots.Remove(childCopy);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        // Copies what Unity serializes (public and [SerializeField] fields), pointing references
        // into the original's hierarchy at their copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Reference-type fields such as lists and arrays are copied as references
                    // here, so the clone shares them, and readonly fields are copied too, unlike
                    // Unity, which gives the instance its own copies of serialized lists and skips
                    // readonly fields.
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
        }

        internal static void Step(Coroutine c)
        {
            bool more = false;
            Safe(() => more = c.routine.MoveNext());
            c.done = !more;
            c.resumeFrame = frame;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
            // coroutine included, just resumes on the next frame, unlike Unity, which waits for a
            // yielded coroutine to finish.
            c.resumeAt = more && c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        /// <summary>Calls a script's message (Start, Update, OnMouseDown...) by name, if it has one.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = target.GetType(); info == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                }
                methods[key] = info;
            }
            if (info != null) Safe(() => info.Invoke(target, args));
        }

        internal static void Send(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList()) Call(b, message, args);
        }

        internal static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors.Add(e);
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
