// Stand-in for the Unity engine, which cannot run here: only the members the game calls. Nothing is
// drawn. Engine (stand-in only) runs a frame, delivers a click or a touch and prints the active
// objects, as the player would. Prefabs and art are engine assets: Resources gives blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Destruction is immediate here, while Unity delays it until after the current Update
            // loop.
            if (obj is GameObject go) go.Destroy();
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Only the name and the placeholder flag are copied, with no components or children,
            // and the name gets no "(Clone)" suffix, unlike Unity, which copies the whole object.
            GameObject copy = new GameObject(original.name) { placeholder = original.placeholder };
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        // A blank placeholder (prefab art): Find makes the child asked for, GetComponent adds the component.
        internal bool placeholder;
        private bool destroyed;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform(this);
            components.Add(transform);
            roots.Add(this);
        }

        /// <summary>
        /// Only the flag changes here, while Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            // Only Awake is sent when a component is added, and this stub calls Start and OnEnable
            // nowhere, while Unity sends both.
            Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component, new()
        {
            foreach (Component c in components) if (c is T t) return t;
            // On a placeholder a missing component is added and returned, while Unity's
            // GetComponent returns null.
            return placeholder ? AddComponent<T>() : null;
        }

        internal void Destroy()
        {
            destroyed = true;
            transform.SetParent(null);
            roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component, new() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Transform(GameObject go) { gameObject = go; }

        public void SetParent(Transform value)
        {
            if (parent != null) parent.children.Remove(this);
            else GameObject.roots.Remove(gameObject);
            parent = value;
            if (value != null) value.children.Add(this);
        }

        /// <summary>"a/b" paths; inside a placeholder the missing child is made.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.Find(c => c.gameObject.name == part);
                if (next == null && t.gameObject.placeholder)
                {
                    next = new GameObject(part) { placeholder = true }.transform;
                    next.SetParent(t);
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            if (c.Step()) routines.Add(c);
            return c;
        }

        internal void RunCoroutines() { routines.RemoveAll(c => !c.Step()); }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        private float resumeAt;

        internal bool Step()
        {
            if (Time.time < resumeAt) return true;
            if (!routine.MoveNext()) return false;
            // yield null waits for the next frame
            resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0.001f);
            return true;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public readonly Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Sprite : Object
    {
        public byte[] data;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { Debug.Log("[audio] " + clip.name); }
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1;
    }

    public enum SystemLanguage { Chinese, English, Russian }

    public static class Application
    {
        /// <summary>
        /// Fixed to English, while Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>
        /// A settable field here, while Unity's is read-only.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
        public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Resources
    {
        /// <summary>Files of src/Resources, copied beside the build; anything else is a blank placeholder.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset))
            {
                string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)), name + ".*");
                return files.Length == 0 ? null : new TextAsset { name = name, text = File.ReadAllText(files[0]) } as T;
            }
            if (typeof(T) == typeof(GameObject))
            {
                GameObject prefab = new GameObject(name) { placeholder = true };
                GameObject.roots.Remove(prefab);
                return prefab as T;
            }
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = name;
            return asset;
        }
    }

    /// <summary>Kept in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        private static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            // Every set reads and rewrites the file at once, while Unity keeps values in memory
            // until Save or quit.
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(GetString(key, null), out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    /// <summary>The Android bridge: calls do nothing and answer default.</summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Debug.Log("[android] " + className + "." + methodName); }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>Stand-in only: plays the player's and the engine's part for the example and the tests.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.1f;
        private static readonly List<Touch> pending = new List<Touch>();

        /// <summary>One frame of fixed time: the queued touches, Update, coroutines, LateUpdate.</summary>
        public static void Frame()
        {
            Input.touches.Clear();
            Input.touches.AddRange(pending);
            pending.Clear();
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours()) b.RunCoroutines();
            foreach (MonoBehaviour b in Behaviours()) Call(b, "LateUpdate");
        }

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime) Frame();
        }

        public static void Touch(int finger, TouchPhase phase, float x, float y)
        {
            pending.Add(new Touch { fingerId = finger, phase = phase, position = new Vector2(x, y) });
            Frame();
        }

        /// <summary>Pointer down, up and click on the object's event triggers, then its buttons.</summary>
        public static bool Click(string path)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                Debug.Log("nothing active at " + path);
                return false;
            }
            foreach (EventTriggerType type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick })
            {
                foreach (EventTrigger trigger in go.components.FindAll(c => c is EventTrigger)) trigger.Fire(type);
            }
            foreach (Button button in go.components.FindAll(c => c is Button)) button.onClick.Invoke();
            Frame();
            return true;
        }

        /// <summary>The active object at "a/b/c", a being any active object; nothing is made.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject start in All())
            {
                if (start.name != parts[0]) continue;
                Transform t = start.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.children.Find(c => c.gameObject.name == parts[i] && c.gameObject.activeSelf);
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>Prints the active objects, the stand-in's screen.</summary>
        public static void Show()
        {
            foreach (GameObject go in All())
            {
                string line = "";
                for (Transform p = go.transform.parent; p != null; p = p.parent) line += "  ";
                line += go.name;
                Vector3 pos = go.transform.position;
                if (pos.x != 0 || pos.y != 0) line += " at (" + pos.x + ", " + pos.y + ")";
                foreach (Component c in go.components)
                {
                    if (c is Text text) line += " \"" + text.text + "\"";
                    else if (c is InputField input) line += " [" + input.text + "]";
                    else if (c is Button || c is EventTrigger) line += " (button)";
                }
                Console.WriteLine(line);
            }
        }

        public static void Pause()
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationPause", true);
        }

        /// <summary>For the tests: no objects, no time, no touches.</summary>
        public static void Reset()
        {
            GameObject.roots.Clear();
            pending.Clear();
            Time.time = 0;
        }

        internal static void Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(target, args);
        }

        private static List<GameObject> All()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in GameObject.roots.ToArray()) Add(root.transform, list);
            return list;
        }

        private static void Add(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.activeSelf) return;
            list.Add(t.gameObject);
            foreach (Transform child in t.children.ToArray()) Add(child, list);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in All())
            {
                foreach (Component c in go.components) if (c is MonoBehaviour b && b.enabled) list.Add(b);
            }
            return list;
        }
    }
}
