// Stand-in for the game engine (UnityEngine): its object model and player loop, with only the
// members that the scripts in src/ call, plus EngineHost, through which the example and the tests
// play the engine's part: build objects, run frames, hand on triggers and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            EngineHost.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) HierarchyChanged(value);
        }

        // This object came on or went off in the hierarchy, and its active children with it.
        void HierarchyChanged(bool on)
        {
            foreach (var behaviour in components.OfType<Behaviour>().ToList()) behaviour.Activated(on);
            if (!on) EngineHost.routines.RemoveAll(r => r.owner.gameObject == this);
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.HierarchyChanged(on);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is Behaviour behaviour) behaviour.Activated(true);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws a UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            EngineHost.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag(tag));

        // Calls the method of that name, private ones too, on this object's scripts.
        public void SendMessage(string methodName, object value)
        {
            // A message that no script receives is skipped silently here, while Unity's
            // SendMessage logs an error by default when there is no receiver.
            if (!activeInHierarchy) return;
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) script.Message(methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // A child's world position and rotation follow its parent's; scale is not kept.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Keeps the world position and rotation, as the engine does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        internal Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        bool awoken;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Message(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Activated(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Message("Awake");
            }
            if (isEnabled) Message(on ? "OnEnable" : "OnDisable");
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Calls an engine message (Awake, Update, OnTriggerEnter...) when this script declares it.
        internal void Message(string name, params object[] args)
        {
            var key = (GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            // An exception from a script propagates out of the frame here, whereas Unity logs it
            // and goes on with the other scripts.
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, body = routine };
            // The routine runs to its first yield at once, as in Unity, but nothing is returned
            // where Unity returns a Coroutine.
            if (coroutine.Step()) EngineHost.routines.Add(coroutine);
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        /// <summary>
        /// A repeat rate of 0 makes a single call here, which is how Invoke is built. Unity's
        /// InvokeRepeating throws for a rate that small.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineHost.invocations.Add(new Invocation { target = this, method = methodName, due = Time.clock + time, repeatRate = repeatRate });
    }

    class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        double resumeAt;
        Func<bool> until;

        // Runs to the next yield; false once the routine has ended.
        internal bool Step()
        {
            if (!body.MoveNext()) return false;
            resumeAt = body.Current is WaitForSeconds wait ? Time.clock + wait.seconds : 0;
            until = (body.Current as WaitUntil)?.predicate;
            return true;
        }

        internal bool Ready => until != null ? until() : Time.clock + EngineHost.Epsilon >= resumeAt;
    }

    class Invocation
    {
        internal MonoBehaviour target;
        internal string method;
        internal double due;
        internal float repeatRate;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Time
    {
        /// <summary>
        /// Reset sets this back to 0, so Time.time restarts with each scene here; in Unity it
        /// counts from the start of the game.
        /// </summary>
        internal static double clock;
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        // Scaled seconds since the scene started.
        public static float time => (float)clock;

        internal static void Advance()
        {
            // Every frame lasts a fixed 0.02 s times timeScale here, whereas Unity's deltaTime
            // follows the real time the frame took.
            double step = EngineHost.FrameSeconds * timeScale;
            deltaTime = (float)step;
            clock += step;
        }
    }

    // Not part of the engine's API: the host's side of the stand-in, for the example and the tests.
    public static class EngineHost
    {
        internal const float FrameSeconds = 0.02f;
        internal const double Epsilon = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();

        // Runs one frame: physics, Start, Update, due invokes, then the coroutines that may resume.
        public static void Frame()
        {
            Time.Advance();
            foreach (var body in Live<Rigidbody>()) body.Step();
            var scripts = Live<MonoBehaviour>().Where(s => s.enabled).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Message("Start");
            }
            foreach (var script in scripts)
                if (script.enabled && script.gameObject.activeInHierarchy) script.Message("Update");
            foreach (var call in invocations.ToList().Where(c => c.due <= Time.clock + Epsilon))
            {
                if (call.repeatRate > 0) call.due += call.repeatRate;
                else invocations.Remove(call);
                call.target.Message(call.method);
            }
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.Ready && !routine.Step()) routines.Remove(routine);
            Input.EndFrame();
        }

        // Runs frames until the given scaled seconds have passed.
        public static void Run(float seconds)
        {
            double end = Time.clock + seconds - Epsilon;
            while (Time.clock < end) Frame();
        }

        // Unloads the scene: a new one starts from an empty world at time 0.
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            invocations.Clear();
            Time.clock = 0;
            Time.timeScale = 1;
            Input.mousePosition = default;
            Input.mouseHeld = false;
            Input.EndFrame();
            Application.platform = RuntimePlatform.LinuxPlayer;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
            SceneManagement.SceneManager.requestedScene = null;
        }

        static List<T> Live<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WP8Player }

    public static class Application
    {
        // The host sets it to play a phone.
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    }

    public class HideInInspector : Attribute { }
}
