// Stand-in for the Unity engine's player loop (UnityEngine): scenes, messages, frames,
// coroutines, destroys, time, input, application, resources. Engine is what the console player
// calls to build scenes and run frames; the rest are the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool building;
        static string pendingLoad;

        /// <summary>Where Debug.Log, sounds and the stand-ins print.</summary>
        public static TextWriter Out = Console.Out;
        public static string LoadedScene { get; private set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>A fresh engine: no objects, time at zero, no input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Live().Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroys.Clear();
            pendingLoad = null;
            LoadedScene = null;
            QuitRequested = false;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Input.Set(new Touch[0]);
            Input.Set(new Touch[0]);
            AudioListener.volume = 1;
            AudioListener.pause = false;
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys all but what DontDestroyOnLoad keeps, builds the scene, then sends Awake and OnEnable.</summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
            int first = objects.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            LoadedScene = name;
            foreach (GameObject go in objects.Skip(first).Where(g => g.inScene && g.activeInHierarchy).ToList())
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Activate(b, true);
        }

        /// <summary>A prefab is an object tree outside the scene: Find does not see it and it gets no messages.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.inScene = false;
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
            return go;
        }

        /// <summary>One frame: pending Starts, Update, coroutines, LateUpdate, physics, due destroys, a pending load.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            // realtimeSinceStartup moves by the frame's dt here, not by wall-clock time as in
            // Unity, so it keeps the same value as Time.time.
            Time.realtimeSinceStartup += dt;
            for (Behaviour b; (b = behaviours.FirstOrDefault(x => !x.started && Runs(x))) != null; )
            {
                b.started = true;
                Send(b, "Start");
            }
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.stopped && c.owner && c.owner.gameObject.activeInHierarchy && Time.time >= c.waitUntil) Step(c);
            SendAll("LateUpdate");
            // Physics steps once per frame, after LateUpdate, with that frame's dt; Unity instead
            // runs physics on a fixed timestep ahead of Update.
            Physics.Step(dt);
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadLevel(name);
            }
        }

        /// <summary>The app goes to the background and comes back.</summary>
        public static void Pause()
        {
            SendToAll("OnApplicationPause", true);
            SendToAll("OnApplicationPause", false);
        }

        public static void Quit() { SendToAll("OnApplicationQuit"); }

        internal static void RequestLoad(string name) { pendingLoad = name; }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.inScene && !g.destroyed); }

        static bool Runs(Behaviour b)
        {
            return b.awoken && b.enabled && !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        static void SendAll(string message)
        {
            foreach (Behaviour b in behaviours.ToList())
                if (b.started && Runs(b)) Send(b, message);
        }

        static void SendToAll(string message, params object[] args)
        {
            foreach (Behaviour b in behaviours.ToList())
                if (b.awoken && !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy) Send(b, message, args);
        }

        internal static void Created(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (!building && c.gameObject.inScene && c.gameObject.activeInHierarchy) Activate(b, true);
        }

        internal static void Activate(Behaviour b, bool on)
        {
            if (on && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.awoken && b.enabled && !b.destroyed) Send(b, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls a message by name, whatever its access; an exception is printed and play goes on.</summary>
        internal static object Send(Component target, string message, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), message);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, args.Take(m.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Out.WriteLine("Exception in " + target.GetType().Name + "." + message + ": " + e.InnerException);
                return null;
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[key] = m;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string method)
        {
            Coroutine c = new Coroutine { owner = owner, method = method, routine = Send(owner, method) as IEnumerator };
            if (c.routine == null) return c;
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string method)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.method == method).ToList())
            {
                c.stopped = true;
                coroutines.Remove(c);
            }
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Out.WriteLine("Exception in " + c.owner.GetType().Name + "." + c.method + ": " + e);
                more = false;
            }
            if (!more || c.stopped)
            {
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays a coroutine here: any other yielded value, such as an
            // AsyncOperation or another coroutine, gives a wait time of zero and resumes it on the
            // next frame, where Unity would wait for that operation or coroutine to finish.
            c.waitUntil = w != null ? Time.time + w.seconds : 0;
        }

        internal static void DestroyLater(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.SetParent(null);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component comp = (Component)obj;
            Behaviour b = comp as Behaviour;
            if (b != null && b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy)
            {
                if (b.enabled) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            comp.destroyed = true;
            behaviours.Remove(b);
            if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
        }

        /// <summary>Clones an object tree with its components' serialized (public) fields; references inside the tree point at the clones.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    Object value = f.GetValue(c) as Object;
                    if (!ReferenceEquals(value, null) && map.ContainsKey(value)) f.SetValue(c, map[value]);
                }
            foreach (Behaviour b in map.Values.OfType<Behaviour>().ToList())
            {
                behaviours.Add(b);
                if (b.gameObject.activeInHierarchy) Activate(b, true);
            }
            return clone;
        }

        /// <summary>The fields a component's own classes declare, below the engine's base classes.</summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                foreach (FieldInfo f in Fields(c.GetType()).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    f.SetValue(copy, f.GetValue(c));
                copy.owner = go;
                if (copy is Behaviour) ((Behaviour)copy).isEnabled = ((Behaviour)c).isEnabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition)
        {
            this.phase = phase;
            this.position = position;
            this.deltaPosition = deltaPosition;
        }
    }

    public enum KeyCode { None, Escape }

    /// <summary>Set by the player for each frame; the mouse follows the first touch as on a phone.</summary>
    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static bool mouseDown, mouseWasDown;
        static Vector3 mouse;
        static KeyCode[] keys = new KeyCode[0], lastKeys = new KeyCode[0];

        public static void Set(Touch[] frameTouches, params KeyCode[] frameKeys)
        {
            touches = frameTouches;
            lastKeys = keys;
            keys = frameKeys;
            mouseWasDown = mouseDown;
            mouseDown = touches.Length > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;
            if (touches.Length > 0) mouse = touches[0].position;
        }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown && !mouseWasDown; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum SystemLanguage { Chinese, English }

    /// <summary>
    /// Has no isDone or progress, unlike Unity's AsyncOperation.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }

    public static class Application
    {
        /// <summary>The game runs as on an Android phone.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>From LANG: zh... is Chinese, anything else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English; }
        }
        /// <summary>
        /// A settable field set to the system temp folder, where Unity gives a read-only path to
        /// the app's own data folder.
        /// </summary>
        public static string persistentDataPath = Path.GetTempPath();
        public static bool runInBackground;
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.RequestLoad(name);
            return new AsyncOperation();
        }
        /// <summary>The player ends after OnApplicationQuit.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/NAME.bytes beside the program; null when missing.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // systemTypeInstance is ignored: any file found comes back as a TextAsset, whereas
            // Unity returns null when the asset is not of the requested type.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
            return File.Exists(file) ? new TextAsset { name = path, bytes = File.ReadAllBytes(file) } : null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Every key gives an empty string, as if nothing were saved; Unity returns the stored
        /// value when the key exists.
        /// </summary>
        public static string GetString(string key) { return ""; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size of 480 by 800, where Unity reports the real screen's pixels.
        /// </summary>
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
    }
}
