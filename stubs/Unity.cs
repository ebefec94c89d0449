// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Video,
// UnityEngine.SceneManagement, UnityEngine.Events): only the members the game's scripts call,
// plus Engine, the small surface through which a host builds scenes and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using N = System.Numerics;

namespace UnityEngine
{
    // What the host drives: the loaded scene's objects, the scene builders and the frames.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static string pending;
        internal static double now;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();

        public static void Frame(float dt)
        {
            if (pending != null)
            {
                objects.Clear();
                scene = pending;
                pending = null;
                scenes[scene]();
            }
            now += dt;
            Time.deltaTime = dt;
            // Each frame calls only Start, Update and methods queued with Invoke, found by name
            // through reflection; Awake, OnEnable and LateUpdate never run, unlike Unity.
            foreach (var b in Behaviours())
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (var b in Behaviours())
                if (b.started && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b)) b.Call("Update");
            foreach (var b in Behaviours())
                foreach (var due in b.invokes.Where(i => i.due <= now + 1e-4).ToList())
                {
                    b.invokes.Remove(due);
                    b.Call(due.name);
                }
            keys.Clear();
            objects.RemoveAll(o => doomed.Any(o.IsUnder));
            doomed.Clear();
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Only GameObjects are removed, at the end of the frame and together with their
            // children; destroying a component does nothing here, whereas Unity removes it.
            if (obj is GameObject o) Engine.doomed.Add(o);
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        internal bool IsUnder(GameObject o) => this == o || (transform.parent != null && transform.parent.gameObject.IsUnder(o));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<(string name, double due)> invokes = new List<(string, double)>();

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Engine.now + time));
        public void CancelInvoke() => invokes.Clear();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Position only adds the parents' offsets, while Unity also applies their rotation and
            // scale; rotation here is a plain field that is not combined with any parent.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
        static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
        static N.Quaternion To(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);

        // Unity turns about z, then x, then y: the same order as yaw (y), pitch (x), roll (z).
        public static Quaternion Euler(float x, float y, float z) =>
            From(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(To(a), To(b), Math.Clamp(t, 0, 1)));
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
    }

    public static class Mathf
    {
        // Value noise: random heights on the integer lattice, smoothly blended between them.
        public static float PerlinNoise(float x, float y)
        {
            int ix = (int)MathF.Floor(x), iy = (int)MathF.Floor(y);
            float u = Smooth(x - ix), v = Smooth(y - iy);
            float a = Lerp(Height(ix, iy), Height(ix + 1, iy), u), b = Lerp(Height(ix, iy + 1), Height(ix + 1, iy + 1), u);
            return Lerp(a, b, v);
        }

        static float Smooth(float t) => t * t * (3 - 2 * t);
        static float Lerp(float a, float b, float t) => a + (b - a) * t;

        static float Height(int x, int y)
        {
            uint h = (uint)(x * 374761393 + y * 668265263);
            h = (h ^ (h >> 13)) * 1274126177;
            return (h ^ (h >> 16)) / (float)uint.MaxValue;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { RightArrow, LeftArrow, Escape }

    public static class Input
    {
        public static void Press(KeyCode key) => Engine.keys.Add(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are lost when the program exits, unlike Unity, which
        /// saves them between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public class Animator : Component
    {
        /// <summary>
        /// Parameters are only stored and printed; no controller runs, so nothing animates as it
        /// would in Unity.
        /// </summary>
        public readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public float speed = 1;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets the flag and makes no sound, and isPlaying stays true until Stop even for
        /// a clip that is not looping, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Component { }
    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) => this.text = text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
    public class Image : Component { public Sprite sprite; }

    public class Button : Component
    {
        public readonly UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }
    public class VideoPlayer : Component { public VideoClip clip; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName)) Engine.pending = sceneName;
            else Debug.Log($"Scene '{sceneName}' couldn't be loaded: it is not in the build");
        }
    }
}
