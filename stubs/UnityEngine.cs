// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// this machine lacks: only the types and members that src/ calls, plus Engine, the few calls a host
// needs to load a scene, run frames and press a key. Nothing is rendered; the device prints one line
// for what it would do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + new Vector3((b.x - a.x) * t, (b.y - a.y) * t, (b.z - a.z) * t);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Keys in time order; Evaluate joins neighbouring keys by a straight line.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys.OrderBy(k => k.time).ToArray();
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        /// <summary>
        /// A time that already has a key gets a second key here, while Unity refuses to add it and
        /// returns -1.
        /// </summary>
        public int AddKey(float time, float value)
        {
            keys = keys.Append(new Keyframe(time, value)).OrderBy(k => k.time).ToArray();
            return Array.FindIndex(keys, k => k.time == time);
        }

        /// <summary>
        /// Neighbouring keys are joined by straight lines here, while Unity's curve follows each
        /// key's tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            int next = Array.FindIndex(keys, k => k.time >= time);
            if (next < 0)
            {
                return keys[keys.Length - 1].value;
            }
            if (next == 0 || keys[next].time == time)
            {
                return keys[next].value;
            }
            Keyframe a = keys[next - 1], b = keys[next];
            return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
        }

        public override string ToString() => string.Join(" ", keys.Select(k => $"{k.time}s:{k.value}"));
    }

    public class Object
    {
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Keeps the object when the next scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) => Engine.persistent.Add(target as GameObject ?? ((Component)target).gameObject);

        /// <summary>
        /// Inactive objects are searched here too, while Unity's FindObjectOfType skips them.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component
            => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes here; no OnEnable or OnDisable runs, as it would in Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Awake is not run here, unlike Unity, which runs it during AddComponent on an active
        /// object; here it waits for Engine.Load.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Only the parents' positions add up here, while Unity also applies the parents' rotation
        /// and scale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Angles are simply summed here and are not kept within 0 to 360, as Unity's eulerAngles
        /// are.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        /// <summary>
        /// The local position is kept, so the world position shifts by the new parent's position;
        /// Unity's SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public class RectTransform : Transform { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AnimationClip : Object
    {
        public bool legacy;
        /// <summary>One curve a property; a later SetCurve on the same property replaces it.</summary>
        public readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) => curves[propertyName] = curve;
        public override string ToString() => string.Join("; ", curves.Select(c => $"{c.Key} {c.Value}"));
    }

    /// <summary>Keeps the clips added and the one playing; nothing is rendered.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public AnimationClip playing { get; private set; }

        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

        public bool Play(string animation)
        {
            playing = clips.GetValueOrDefault(animation);
            return playing != null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log($"audio: plays {clip?.name}{(loop ? " on a loop" : "")}{(mute ? ", muted" : "")}");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log($"audio: {clip?.name} stops");
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (!mute)
            {
                Debug.Log($"audio: plays {oneShot.name}");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(gameObject, routine);
        public void Invoke(string methodName, float time) => StartCoroutine(InvokeAfter(methodName, time));

        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The last frame's length in scaled time.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>Key and value in memory; a missing key reads 0 or "".</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();

        public static IEnumerable<KeyValuePair<string, object>> all => prefs;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public enum RuntimePlatform { LinuxEditor, WindowsEditor, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>What the host set.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxEditor;
        public static event Action quitting;

        public static void OpenURL(string url) => Debug.Log("device: opens " + url);

        public static void Quit()
        {
            Debug.Log("device: the app quits");
            quitting?.Invoke();
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    /// <summary>
    /// The host's side of the stand-in. A frame runs Update on active, enabled behaviours, then
    /// advances Invoke timers, coroutines and tweens on scaled time, then takes a scene load asked
    /// for: the scene's objects go, those kept by DontDestroyOnLoad stay, and the host's builder for
    /// that name makes the new objects and sets their fields; then Awake runs on every new
    /// MonoBehaviour, then Start.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public GameObject owner;
            public IEnumerator body;
            public float wait;
        }

        /// <summary>The scene's objects and those kept across loads, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> persistent = new HashSet<GameObject>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static string sceneToLoad;
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        const float frameSeconds = 0.02f;

        public static void Press(KeyCode key) => keysDown.Add(key);

        public static void Load(string sceneName)
        {
            objects.RemoveAll(o => !persistent.Contains(o));
            routines.RemoveAll(r => !persistent.Contains(r.owner));
            sceneBuilders[sceneName]();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        public static void Frame(float seconds = frameSeconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            List<Routine> running = routines.ToList();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled && b.gameObject.activeSelf))
            {
                Call(behaviour, "Update");
            }
            foreach (Routine routine in running.Where(routines.Contains))
            {
                routine.wait -= Time.deltaTime;
                if (routine.wait <= 0)
                {
                    Step(routine);
                }
            }
            keysDown.Clear();
            if (sceneToLoad != null)
            {
                string sceneName = sceneToLoad;
                sceneToLoad = null;
                Load(sceneName);
            }
        }

        public static void Run(float seconds)
        {
            for (float elapsed = 0; elapsed < seconds - 0.001f; elapsed += frameSeconds)
            {
                Frame();
            }
        }

        /// <summary>Forgets every object, routine, key and stored pref, as a new start of the app.</summary>
        public static void Reset()
        {
            objects.Clear();
            persistent.Clear();
            routines.Clear();
            keysDown.Clear();
            sceneToLoad = null;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }

        /// <summary>Runs the routine to its first yield at once.</summary>
        internal static void StartRoutine(GameObject owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0;
        }

        internal static void Call(MonoBehaviour behaviour, string methodName)
            => behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }

    public class Outline : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
