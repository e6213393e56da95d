// Plain stand-in for the Unity engine: only what the game's scripts and the example host call.
// No renderer, input or physics; Engine is the player loop and scene manager that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        public static void print(object message) => Engine.Log($"{message}");

        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
    }

    public class Collider : Component { }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool active => activeSelf;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable message is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent here, unlike Unity, which calls it at once when the component is
            // added to an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Any tag without an active match gives null here, unlike Unity, which throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// A plain field that is not combined with the parent's, so moving a parent leaves its
        /// children in place, unlike Unity, where position is in world space.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.Identity;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public Vector3 forward => Vector3.Transform(Vector3.UnitZ, rotation);

        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.GetEnumerator();

        /// <summary>Turns so that forward (+Z) points at the target, keeping +Y up.</summary>
        public void LookAt(Transform target)
        {
            var to = Vector3.Normalize(target.position - position);
            rotation = Quaternion.CreateFromYawPitchRoll(MathF.Atan2(to.X, to.Z), -MathF.Asin(to.Y), 0);
        }
    }

    public class AudioClip { public string name; }
    public class Sprite { public string name; }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!AudioListener.pause) MonoBehaviour.print("sound: " + clip.name);
        }
    }

    public static class AudioListener { public static bool pause; }

    /// <summary>Ints under string keys, kept in a file in the working directory.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static SortedDictionary<string, int> prefs;

        static SortedDictionary<string, int> Prefs => prefs ??= new SortedDictionary<string, int>(File.Exists(FileName)
            ? File.ReadLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>());

        public static IReadOnlyDictionary<string, int> All => Prefs;

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            // Writes the whole file on every SetInt, where Unity holds changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            prefs = new SortedDictionary<string, int>();
            File.Delete(FileName);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevelAsync(string name) => LoadLevel(Array.FindIndex(Engine.Scenes, s => s.name == name));
        public static void OpenURL(string url) => MonoBehaviour.print("open " + url);

        public static void Quit()
        {
            MonoBehaviour.print("quit");
            Engine.Quitting = true;
        }
    }

    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Mathf { public static int FloorToInt(float f) => (int)Math.Floor(f); }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The player loop and scene manager. The host registers the scenes in build order and runs the frames;
    /// what the scripts print is gathered, each message once with its count, until the host flushes it.
    /// </summary>
    public static class Engine
    {
        public static (string name, Action build)[] Scenes;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quitting;
        public static string SceneName => Scenes[Application.loadedLevel].name;
        internal static int pending = -1;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly OrderedDictionary<string, int> said = new OrderedDictionary<string, int>();

        class Routine
        {
            public IEnumerator steps;
            public double wait, waited;
            public int frame;
        }

        /// <summary>Loads a pending scene, then calls Start where due, Update, and resumes the coroutines.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            if (pending >= 0)
            {
                Objects.Clear();
                routines.Clear();
                Application.loadedLevel = pending;
                pending = -1;
                Scenes[Application.loadedLevel].build();
            }
            Time.deltaTime = seconds * Time.timeScale;
            var live = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in live) Call(behaviour, "Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.frame == frame || (routine.waited += Time.deltaTime) < routine.wait) continue;
                if (!Step(routine)) routines.Remove(routine);
            }
        }

        /// <summary>Delivers OnTriggerEnter to the behaviours of an object.</summary>
        public static void Trigger(GameObject target, Collider other)
        {
            foreach (var behaviour in target.GetComponents<MonoBehaviour>()) Call(behaviour, "OnTriggerEnter", other);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name)
        {
            var routine = new Routine { steps = (IEnumerator)Call(owner, name) };
            if (routine.steps != null && Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Log("error: " + e.Message);
                return false;
            }
            routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
            routine.waited = 0;
            routine.frame = frame;
            return true;
        }

        /// <summary>Calls a script's method by name, private ones too; an exception is logged, as Unity does.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Log("error: " + e.InnerException.Message);
                return null;
            }
        }

        public static void Log(string message) => said[message] = said.GetValueOrDefault(message) + 1;

        public static void Flush()
        {
            foreach (var (message, count) in said) Console.WriteLine(count > 1 ? $"{message} (x{count})" : message);
            said.Clear();
        }
    }
}
