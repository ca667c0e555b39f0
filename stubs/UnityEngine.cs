// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.SceneManagement):
// the objects, components, values and services the game's scripts call, with Unity's lifecycle
// (Awake, Start, Update, coroutines, Invoke, Destroy at the end of the frame, scenes by build
// index). Rendering, physics and animation clips are not modelled; the Host class below runs the
// frames and delivers input, contacts and animation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object reads as false, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static void Destroy(Object obj)
        {
            if (obj) Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the target's hierarchy persistent even when the target is a child,
            // while Unity's DontDestroyOnLoad works only on root objects and warns otherwise.
            go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Host.Copy(original, null);

        /// <summary>
        /// The rotation argument is ignored here, while Unity's Instantiate applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Host.Copy(original, position);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, persistent, active = true;

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        // Live: in the scene, not a prefab template and not destroyed.
        internal bool live => !destroyed && !transform.root.gameObject.prefab;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activation here wakes components and stops coroutines but sends no OnEnable or
        /// OnDisable, which Unity does.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy) Host.Awaken(this);
            else if (was) Host.StopCoroutines(this);
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
                if (!components.Any(c => require.m_Type0.IsInstanceOfType(c))) AddComponent(require.m_Type0);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!Host.building && live && activeInHierarchy) Host.Wake(component);
            return component;
        }

        /// <summary>
        /// A message that no component handles is silently dropped here, while Unity's SendMessage
        /// with its default options logs an error for a missing receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
                if (!component.destroyed) Host.Call(component, methodName, value);
        }

        /// <summary>
        /// Compares only the exact name, while Unity's Find also accepts a slash-separated
        /// hierarchy path.
        /// </summary>
        public static GameObject Find(string name)
            => Host.objects.FirstOrDefault(o => o.live && o.activeInHierarchy && o.name == name);

        /// <summary>
        /// An unknown tag just gives an empty array here, while Unity throws for a tag not defined
        /// in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => Host.objects.Where(o => o.live && o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag here: changing it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in Host.coroutines.Where(c => c.owner == this)) coroutine.done = true;
        }

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        /// <summary>
        /// World position here is the parent's world position plus the local position, so parent
        /// rotation and scale have no effect, while Unity applies both.
        /// </summary>
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            _parent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        // Rotation is kept as angles only; Translate moves along the world axes.
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> wait = () => true;
        int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool ready => !done && Host.frameCount > frame && wait();

        // Runs to the next yield and records what that yield waits for.
        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                try
                {
                    if (!top.MoveNext()) { stack.Pop(); continue; }
                }
                catch (Exception e)
                {
                    Host.Fail(e);
                    break;
                }
                frame = Host.frameCount;
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                if (current is WaitForSeconds w) { float end = Time.time + w.seconds; wait = () => Time.time >= end; }
                else if (current is WWW www) wait = () => www.isDone;
                else if (current is Coroutine other) wait = () => other.done;
                else wait = () => true;
                return;
            }
            done = true;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        /// <summary>
        /// The struct holds no components, so identity carries no value here, while Unity's
        /// identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public static Color black => new Color(0, 0, 0);
        /// <summary>
        /// Exact comparison here, while Unity's Color equality treats colours within a tiny
        /// tolerance as equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble stays below one, so maxInclusive itself is never returned here, though
        /// Unity's float Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
            => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 until Host.SetScreen changes them, while Unity reports the real
        /// screen or window size.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public enum KeyCode { Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount => Host.touches.Count;
        public static Touch GetTouch(int index) => Host.touches[index];
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability => Host.reachability;

        /// <summary>
        /// Only recorded and logged; Unity opens the URL in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.openedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// Counted and logged only, while Unity vibrates a handheld device.
        /// </summary>
        public static void Vibrate()
        {
            Host.vibrations++;
            Debug.Log("Vibrate");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log.WriteLine(message);
    }

    // Kept in memory and, when the setting PLAYERPREFS_FILE names a file, saved there at the end
    // of each frame that changed them, so a later launch finds them.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (file != null && File.Exists(file))
                    foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                        values[f[0]] = f[1] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture) : (object)float.Parse(f[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }
        public static void SetFloat(string key, float value) { Values[key] = value; dirty = true; }
        public static void DeleteAll() { Values.Clear(); dirty = true; Save(); }

        public static void Save()
        {
            string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (dirty && file != null)
                File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t"
                    + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            dirty = false;
        }
    }

    // A real HTTP GET; a proxy named by the standard http_proxy setting is honoured.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;

        public WWW(string url) { request = client.GetStringAsync(url); }

        public bool isDone => request.IsCompleted;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
        public string error => !request.IsCompleted || request.IsCompletedSuccessfully ? null
            : request.Exception?.InnerException?.Message ?? "canceled";
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.objects
            .Where(o => o.live && o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    // A state lasts one second of animator time (deltaTime x speed while enabled), then the
    // animator is back in its entry state.
    public class Animator : Behaviour
    {
        internal string state = "";
        float stateTime;

        public float speed { get; set; } = 1;

        /// <summary>
        /// Any state name is accepted, while Unity warns when the controller has no such state.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
            stateTime = 0;
        }

        /// <summary>
        /// The layer index is ignored and one state serves every layer, while Unity reports the
        /// state of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        // Clip events: at a time within a state, a method sent to the object's scripts.
        internal readonly List<(string state, float time, string method)> events = new List<(string, float, string)>();

        internal void Advance(float deltaTime)
        {
            string playing = state;
            float before = stateTime;
            stateTime += deltaTime * speed;
            foreach (var e in events.Where(e => e.state == playing && e.time > before && e.time <= stateTime).ToList())
                if (state == playing) gameObject.SendMessage(e.method);
            if (state == playing && stateTime >= 1) Play("");
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set, while in Unity it turns false when a non-looping system
        /// finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Nothing here integrates velocity or applies gravityScale, so the transform never moves
        /// by itself, unlike a Unity body.
        /// </summary>
        public Vector2 velocity;
        public float gravityScale = 1;
        // One physics step (0.02 s) of the force on a unit mass.
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // The host's part of the engine: the frame loop, scenes, prefabs, input, the device's state.
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Action> later = new List<Action>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<string> openedUrls = new List<string>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> messages = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        internal static int frameCount, vibrations;
        internal static bool building;
        static int? sceneToLoad;

        // Where Debug.Log writes: the file named by the setting UNITY_LOG, else standard error.
        public static TextWriter Log = Environment.GetEnvironmentVariable("UNITY_LOG") is string log
            ? new StreamWriter(log, true) { AutoFlush = true } : Console.Error;

        // Exceptions thrown by the scripts: logged and kept, and the frame goes on, as in Unity.
        public static readonly List<Exception> Errors = new List<Exception>();

        public static IReadOnlyList<string> OpenedUrls => openedUrls;
        public static int Vibrations => vibrations;
        public static NetworkReachability Reachability { get => reachability; set => reachability = value; }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }

        public static void SetTouches(params Touch[] current)
        {
            touches.Clear();
            touches.AddRange(current);
        }

        public static void RegisterScene(int buildIndex, Action builder) => scenes[buildIndex] = builder;

        // An event on an animator's clip, as a scene sets it: the method is sent when the state's
        // animator time passes the given time (0 to 1).
        public static void ClipEvent(Animator animator, string state, float time, string method) => animator.events.Add((state, time, method));

        // Builds objects as a scene load does: every Awake runs once all of them exist and are wired.
        public static void Build(Action builder)
        {
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (var go in objects.ToList()) if (go.live && go.activeInHierarchy) Awaken(go);
        }

        // A template the host holds: not updated, not found, only copied by Instantiate.
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void LoadScene(int buildIndex)
        {
            foreach (var go in objects.Where(o => o.live && !o.transform.root.gameObject.persistent).ToList()) DestroyNow(go);
            Build(scenes[buildIndex]);
        }

        public static bool Click(UI.Button button)
        {
            if (!button || !button.interactable || !button.enabled || !button.gameObject.activeInHierarchy) return false;
            button.onClick.Invoke();
            return true;
        }

        public static void Pause(bool pause)
        {
            foreach (var go in objects.Where(o => o.live && o.activeInHierarchy).ToList()) go.SendMessage("OnApplicationPause", pause);
        }

        // Runs at the start of the next frame.
        internal static void Later(Action action) => later.Add(action);

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frameCount++;
            var due = later.ToList();
            later.Clear();
            foreach (var action in due) Run(action);

            List<MonoBehaviour> waiting;
            while ((waiting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in waiting)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (var b in Behaviours().ToList())
                if (b.enabled && b.gameObject.live && b.gameObject.activeInHierarchy) Call(b, "Update", null);

            foreach (var coroutine in coroutines.ToList()) if (coroutine.ready) coroutine.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var invoke in invokes.ToList().Where(i => i.time <= Time.time))
            {
                invokes.Remove(invoke);
                if (invoke.owner) Call(invoke.owner, invoke.method, null);
            }
            foreach (var animator in objects.Where(o => o.live && o.activeInHierarchy).SelectMany(o => o.components).OfType<Animator>().ToList())
                if (animator.enabled) animator.Advance(deltaTime);

            foreach (var obj in destroyQueue.ToList())
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    if (c is MonoBehaviour m) m.StopAllCoroutines();
                }
            destroyQueue.Clear();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                LoadScene(index);
            }
            PlayerPrefs.Save();
        }

        // Back to no scene, no input and empty PlayerPrefs.
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            later.Clear();
            touches.Clear();
            keys.Clear();
            openedUrls.Clear();
            scenes.Clear();
            Errors.Clear();
            sceneToLoad = null;
            reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            vibrations = 0;
            Time.time = 0;
            SetScreen(1080, 1920);
            PlayerPrefs.DeleteAll();
            EasyMobile.RuntimeManager.initialized = false;
            EasyMobile.Advertising.Reset();
            EasyMobile.Notifications.Reset();
            EasyMobile.StoreReview.RequestCount = 0;
            Facebook.Unity.FB.LoggedEvents.Clear();
        }

        internal static void RequestScene(int buildIndex) => sceneToLoad = buildIndex;

        static IEnumerable<MonoBehaviour> Behaviours() => objects.Where(o => o.live && o.activeInHierarchy)
            .SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken && !b.destroyed);

        internal static void Wake(Component component)
        {
            component.awoken = true;
            Call(component, "Awake", null);
        }

        internal static void Awaken(GameObject go)
        {
            if (building || !go.live || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) if (!c.awoken && !c.destroyed) Wake(c);
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (var m in go.components.OfType<MonoBehaviour>()) m.StopAllCoroutines();
            foreach (var child in go.transform.children) StopCoroutines(child.gameObject);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            StopCoroutines(go);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        // Engine messages are found by name whatever their access; one returning IEnumerator
        // is started as a coroutine.
        internal static void Call(Component target, string method, object value)
        {
            var key = (target.GetType(), method, value == null);
            if (!messages.TryGetValue(key, out MethodInfo info))
                messages[key] = info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == method && m.GetParameters().Length <= (value == null ? 0 : 1))
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            if (info == null) return;
            Run(() =>
            {
                object result = info.Invoke(target, info.GetParameters().Length == 1 ? new[] { value } : null);
                // Any message returning IEnumerator becomes a coroutine here, Awake and Update
                // included, while in Unity only some messages, such as Start, can be coroutines.
                if (result is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
            });
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            catch (Exception e) { Fail(e); }
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Debug.Log(e);
        }

        // Deep copy with children and components; references into the copied hierarchy point at
        // the copies. The copy is live.
        internal static T Copy<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            // All instance fields are copied here, private ones included, and references that are
            // not Objects, such as lists, stay shared with the original; Unity's Instantiate
            // copies only serialized fields and gives the clone its own serialized lists.
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    foreach (var field in Fields(from.GetType()))
                        field.SetValue(pair.Value, Remap(field.GetValue(from), map));
            building = wasBuilding;
            Awaken(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != typeof(Component) && type != null; type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(copied.GetValue(i), map), i);
                return copied;
            }
            return value;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is replaced at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
    }
}
