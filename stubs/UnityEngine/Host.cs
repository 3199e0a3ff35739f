// Stand-in for Unity's engine: the player loop and the host's part. It calls the lifecycle
// methods, runs coroutines and invokes, loads scenes, and takes the host's input and settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timed { public MonoBehaviour owner; public float at; public Action action; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timed> invokes = new List<Timed>();
        internal static readonly List<WWW> downloads = new List<WWW>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<Behaviour> held;
        private static int pendingScene = -1;
        private static AsyncOperation pendingOperation;
        private static bool quit;

        /// <summary>Addresses passed to Application.OpenURL, the browser's stand-in, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();
        /// <summary>Exceptions thrown by the scripts' calls, which Unity logs and goes on.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static int activeScene { get; private set; } = -1;
        public static int frameCount { get; private set; }

        public static RuntimePlatform platform { get { return Application.m_Platform; } set { Application.m_Platform = value; } }
        public static SystemLanguage systemLanguage { get { return Application.m_Language; } set { Application.m_Language = value; } }
        public static bool isEditor { get { return Application.m_Editor; } set { Application.m_Editor = value; } }
        public static bool isDebugBuild { get { return Debug.m_Debug; } set { Debug.m_Debug = value; } }
        public static string playerPrefsPath { get { return PlayerPrefs.path; } set { PlayerPrefs.path = value; } }
        public static void setScreen(int width, int height) { Screen.m_Width = width; Screen.m_Height = height; }

        #region Scenes
        /// <summary>Registers a scene's builder; scenes are numbered in the order they are added.</summary>
        public static void addScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void start() { load(0); }

        /// <summary>Builds objects with their Awake and OnEnable held, then runs them in creation order.</summary>
        public static void build(Action builder)
        {
            var outer = held;
            held = new List<Behaviour>();
            try { builder(); }
            finally
            {
                var created = held;
                held = outer;
                foreach (var b in created) if (b && b.gameObject.activeInHierarchy) wake(b);
            }
        }

        internal static AsyncOperation requestScene(int index)
        {
            if (index < 0 || index >= scenes.Count) return null;
            pendingScene = index;
            return pendingOperation = new AsyncOperation();
        }
        internal static AsyncOperation requestScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            return index < 0 ? null : requestScene(index);
        }

        /// <summary>Loads a scene at once: objects not kept by DontDestroyOnLoad go, the scene is built.</summary>
        public static void load(int index)
        {
            foreach (var go in objects.ToArray()) if (go && go.transform.parent == null && !go.persistent) destroy(go);
            activeScene = index;
            build(scenes[index].Value);
        }
        #endregion

        #region Loop
        /// <summary>Runs frames of 1/60 s; stops early when the application quits.</summary>
        public static void run(int frames = 1)
        {
            quit = false;
            for (int i = 0; i < frames && !quit; i++) frame();
        }
        public static void runSeconds(float seconds) { run((int)Math.Ceiling(seconds * 60 - 1e-3)); }

        private static void frame()
        {
            frameCount++;
            // Real time advances by exactly 1/60 s each frame, whatever the time scale; Unity's
            // real time follows the wall clock instead.
            Time.m_Realtime += 1f / 60;
            Time.m_DeltaTime = Time.timeScale / 60;
            Time.m_Time += Time.m_DeltaTime;

            // A requested scene is built whole at the start of the next frame and its operation is
            // marked done at once; in Unity an asynchronous load can take several frames.
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                var operation = pendingOperation;
                pendingScene = -1;
                load(index);
                operation.isDone = true;
            }
            foreach (var www in downloads.ToArray()) www.finish();
            downloads.Clear();

            foreach (var b in behaviours.ToArray())
                if (b && !b.started && b.isActiveAndEnabled) { b.started = true; call(b, "Start"); }
            foreach (var b in behaviours.ToArray())
                if (b && b.started && b.isActiveAndEnabled) call(b, "Update");

            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.ready()) step(c);
            foreach (var t in invokes.ToArray())
                if (t.at <= Time.time) { invokes.Remove(t); if (t.owner) guard(t.action); }

            Canvas.ForceUpdateCanvases();
            keysDown.Clear();
        }
        #endregion

        #region Lifecycle
        internal static void attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            if (c is Transform t) go.transform = t;
            if (!(c is Behaviour b)) return;
            behaviours.Add(b);
            if (held != null) held.Add(b);
            else if (go.activeInHierarchy) wake(b);
        }

        internal static void instantiated(GameObject copy)
        {
            if (held != null) held.AddRange(copy.GetComponentsInChildren<Behaviour>(true));
            else wake(copy);
        }

        private static void wake(GameObject root)
        {
            foreach (var go in hierarchy(root, false))
                foreach (var b in go.components.OfType<Behaviour>().ToArray()) wake(b);
        }

        private static void wake(Behaviour b)
        {
            if (!b.awoken && b && b.gameObject.activeInHierarchy) { b.awoken = true; call(b, "Awake"); }
            if (b && b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy) { b.enableCalled = true; call(b, "OnEnable"); }
        }

        internal static void setEnabled(Behaviour b, bool value)
        {
            if (value && !b.enableCalled) { b.enableCalled = true; call(b, "OnEnable"); }
            else if (!value && b.enableCalled) { b.enableCalled = false; call(b, "OnDisable"); }
        }

        internal static void activationChanged(GameObject root, bool active)
        {
            if (held != null) return;
            if (active) { wake(root); return; }
            foreach (var go in hierarchy(root, true))
                foreach (var b in go.components.OfType<Behaviour>().ToArray()) disable(b);
        }

        private static void disable(Behaviour b)
        {
            if (b is MonoBehaviour m) stopCoroutines(m);
            if (b.enableCalled) { b.enableCalled = false; call(b, "OnDisable"); }
        }

        internal static void destroy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.components.ToArray()) if (!(c is Transform)) destroy(c);
            foreach (var child in go.transform.children.ToArray()) destroy(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.transform.destroyed = go.destroyed = true;
            objects.Remove(go);
        }

        internal static void destroy(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                disable(b);
                if (b.awoken) call(b, "OnDestroy");
                behaviours.Remove(b);
                invokes.RemoveAll(t => t.owner == (object)b);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        /// <summary>The object and its descendants, depth first; inactive branches only when asked.</summary>
        internal static IEnumerable<GameObject> hierarchy(GameObject root, bool includeInactive)
        {
            if (!root || (!includeInactive && !root.activeSelf)) yield break;
            yield return root;
            foreach (var child in root.transform.children.ToArray())
                foreach (var go in hierarchy(child.gameObject, includeInactive)) yield return go;
        }

        internal static MethodInfo findMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[key] = found;
        }

        private static void call(Behaviour b, string name, params object[] args)
        {
            var method = findMethod(b.GetType(), name);
            if (method != null && !b.destroyed) guard(() => method.Invoke(b, method.GetParameters().Length == 0 ? null : args));
        }

        private static void guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                exceptions.Add(e);
                Console.Error.WriteLine("Exception: " + e);
            }
        }

        internal static void applicationQuit()
        {
            foreach (var b in behaviours.ToArray()) if (b && b.gameObject.activeInHierarchy) call(b, "OnApplicationQuit");
            quit = true;
        }

        /// <summary>The application goes to the background (true) or comes back (false).</summary>
        public static void pause(bool paused)
        {
            foreach (var b in behaviours.ToArray()) if (b && b.gameObject.activeInHierarchy) call(b, "OnApplicationPause", paused);
        }
        #endregion

        #region Coroutines
        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            step(c);
            return c;
        }

        internal static void stopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == (object)owner); }

        private static void step(Coroutine c)
        {
            bool more = false;
            guard(() => more = c.routine.MoveNext());
            if (!more || !coroutines.Contains(c) || !c.owner) { coroutines.Remove(c); return; }
            object wait = c.routine.Current;
            int yielded = frameCount;
            if (wait is WaitForSeconds w) { float until = Time.time + w.seconds; c.ready = () => Time.time >= until; }
            else if (wait is AsyncOperation op) c.ready = () => op.isDone;
            else if (wait is WWW www) c.ready = () => www.isDone;
            else c.ready = () => frameCount > yielded;
        }
        #endregion

        #region Instantiate
        internal static GameObject cloneHierarchy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            var outer = held;
            held = new List<Behaviour>();
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.copyFrom(original.transform);
            foreach (var c in original.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in original.transform.children.ToArray())
                cloneHierarchy(child.gameObject, map).transform.SetParent(copy.transform);
            held = outer;
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: public or [SerializeField] fields of the scripts, every field
        /// of the engine's own components, never delegates or [NonSerialized] ones. References to
        /// objects inside the clone point at their copies.
        /// </summary>
        internal static void copyFields(object from, object to, Dictionary<Object, Object> map)
        {
            if (from is Transform) return;
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (serialized(f)) f.SetValue(to, copyValue(f.GetValue(from), map));
        }

        private static bool serialized(FieldInfo f)
        {
            var type = f.FieldType;
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(type) || f.IsInitOnly) return false;
            // Unity serializes no dictionary or other collection of the class library but List.
            if (type.Assembly == typeof(object).Assembly && !type.IsValueType && !type.IsArray && type != typeof(string)
                && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))) return false;
            return f.IsPublic || f.DeclaringType.Assembly == typeof(Host).Assembly || f.IsDefined(typeof(SerializeField), false);
        }

        private static object copyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(copyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(copyValue(item, map));
                return copy;
            }
            // An object of a class without [Serializable] is shared by the original and the copy;
            // Unity does not serialize such a value, so its clone keeps what its own field
            // initializer gives.
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
            var clone = Activator.CreateInstance(value.GetType());
            copyFields(value, clone, map);
            return clone;
        }
        #endregion

        #region Input and output
        /// <summary>Presses a key: Input.GetKeyDown sees it during the next frame.</summary>
        public static void press(KeyCode key) { keysDown.Add(key); }

        /// <summary>The active object of that name, in hierarchy order.</summary>
        public static GameObject find(string name)
        {
            return roots().SelectMany(r => hierarchy(r, false)).FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>Pointer down, up and click on the object, as a tap.</summary>
        public static void click(GameObject target)
        {
            var data = new PointerEventData { position = target.transform.position };
            send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        public static void pointerDown(GameObject target) { send<IPointerDownHandler>(target, h => h.OnPointerDown(new PointerEventData())); }
        public static void pointerUp(GameObject target) { send<IPointerUpHandler>(target, h => h.OnPointerUp(new PointerEventData())); }

        /// <summary>Drags over the object from one screen point to another in even steps, a frame each.</summary>
        public static void drag(GameObject target, Vector2 from, Vector2 to, int steps = 10)
        {
            var data = new PointerEventData { position = from };
            send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            for (int i = 1; i <= steps; i++)
            {
                var next = from + (to - from) * ((float)i / steps);
                data = new PointerEventData { position = next, delta = next - data.position };
                var d = data;
                send<IDragHandler>(target, h => h.OnDrag(d));
                run();
            }
            send<IEndDragHandler>(target, h => h.OnEndDrag(data));
        }

        private static void send<T>(GameObject target, Action<T> handle)
        {
            var system = Object.FindObjectOfType<EventSystem>();
            if (system != null && !system.enabled) return;
            // As Unity's event system does, the handlers are listed before any of them runs.
            var handlers = target.components.Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToArray();
            foreach (var handler in handlers) guard(() => handle(handler));
        }

        /// <summary>The renderer's stand-in: the texts of the active Text components, in hierarchy order.</summary>
        public static List<string> texts()
        {
            return roots().SelectMany(r => hierarchy(r, false)).SelectMany(go => go.components.OfType<Text>())
                .Where(t => t.isActiveAndEnabled).Select(t => t.text).ToList();
        }

        private static IEnumerable<GameObject> roots() { return objects.Where(go => go.transform.parent == null).ToArray(); }
        #endregion
    }
}
