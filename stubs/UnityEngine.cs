// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that src/ and the
// example use, as plain state, and the host part (Engine) that loads scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A destroyed object compares to false, as in Unity.
        public static implicit operator bool(Object o) => o != null && !(o is GameObject g && g.destroyed);

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Makes a new empty GameObject named after the original plus "(Clone)", copying no
        /// components or children, unlike Unity, whose Instantiate copies the whole object.
        /// </summary>
        public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake();
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// With no component having the method, nothing happens here, unlike Unity, whose
        /// SendMessage by default logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 position, localPosition;
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(time, 0, () => Engine.Call(this, methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Schedule(time, repeatRate, () => Engine.Call(this, methodName));

        /// <summary>
        /// Resumes the routine only after a yielded WaitForSeconds; any other yielded value, such
        /// as null, ends it here, unlike Unity, which resumes on a later frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext() && routine.Current is WaitForSeconds wait)
            {
                Engine.Schedule(wait.seconds, 0, () => StartCoroutine(routine));
            }
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// Only a flag that stays true until Stop, unlike Unity, where isPlaying turns false once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class LensFlare : Behaviour { }

    public class Sprite : Object { }

    public record struct Vector3(float x, float y, float z);

    public record struct Quaternion(float x, float y, float z, float w);

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float fixedTime => (float)Engine.now;

        internal static void Advance(float frame)
        {
            deltaTime = frame * timeScale;
            Engine.now += deltaTime;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the process only, unlike Unity's PlayerPrefs, which are saved between
        /// runs.
        /// </summary>
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        // For the host, which shows what each step changes.
        public static IReadOnlyDictionary<string, object> all => prefs;

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Engine.Load(index);
        public static void LoadLevel(string name) => Engine.Load(Engine.Scenes.FindIndex(s => s.name == name));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        // A blank placeholder asset, outside the scene until it is instantiated.
        public static Object Load(string path)
        {
            // Any path gives a new empty object, never null, unlike Unity, which returns null when
            // no asset is at the path.
            GameObject asset = new GameObject(path);
            Engine.objects.Remove(asset);
            return asset;
        }
    }

    /// <summary>
    /// The host's part: the scenes in build order, the frame loop, invokes and coroutines.
    /// </summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> Scenes = new List<(string name, Action build)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(double due, float repeat, Action fire)> timers = new List<(double, float, Action)>();
        internal static double now;
        private static bool loading;

        // Like a scene load in Unity, every object of the scene is built before any Awake runs.
        internal static void Load(int index)
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            timers.Clear();
            Application.loadedLevel = index;
            loading = true;
            Scenes[index].build();
            loading = false;
            Wake();
        }

        internal static void Wake()
        {
            if (loading)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void Schedule(float delay, float repeat, Action fire) => timers.Add((now + delay, repeat, fire));

        internal static void Call(MonoBehaviour behaviour, string method, params object[] args) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);

        private static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        private static bool Live(MonoBehaviour b) => b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        /// <summary>Runs one frame of the given length: Start where due, Update, then due invokes and coroutines.</summary>
        public static void Frame(float seconds)
        {
            Time.Advance(seconds);
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(Live))
            {
                Call(behaviour, "Update");
            }
            for (int next; (next = timers.FindIndex(t => t.due <= now)) >= 0;)
            {
                var timer = timers[next];
                timers.RemoveAt(next);
                if (timer.repeat > 0)
                {
                    timers.Add((timer.due + timer.repeat, timer.repeat, timer.fire));
                }
                timer.fire();
            }
        }

        public static void Run(float seconds, float frame = 0.01f)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--)
            {
                Frame(frame);
            }
        }
    }
}
