// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members that the game's scripts
// and the host (example/) call. Engine.Frame runs one frame of the engine's loop, which Unity itself has no call for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys at once, not at the end of the frame as Unity does. A destroyed component gets
        /// no OnDisable or OnDestroy, and a destroyed object's children stay in the scene, whereas
        /// Unity destroys them too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.StopAllCoroutines();
                behaviour.Call("OnDestroy");
            }
            GameObject.all.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
            {
                behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only this object's own flag changes and no OnDisable is sent, so its children keep
        /// running Update. In Unity, deactivating an object also stops its children's scripts and
        /// calls OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                {
                    behaviour.Enable();
                }
                else
                {
                    behaviour.StopAllCoroutines();
                }
            }
        }

        public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int frame;
            public double resumeAt;
        }

        static List<Routine> routines = new List<Routine>();
        bool awoken, started;

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled)
            {
                Call("OnEnable");
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Step(new Routine { owner = this, body = routine });
        }

        public void StartCoroutine(string methodName)
        {
            var body = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
            Step(new Routine { owner = this, body = (IEnumerator)body, name = methodName });
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.owner == this && r.name == methodName);
        internal void StopAllCoroutines() => routines.RemoveAll(r => r.owner == this);

        // Runs the routine to its next yield: WaitForSeconds resumes it that many seconds later, any other yield next frame.
        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.body.MoveNext())
            {
                routine.frame = Engine.frameCount;
                routine.resumeAt = Engine.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
                routines.Add(routine);
            }
        }

        internal static void RunFrame()
        {
            var behaviours = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            foreach (var routine in routines.ToList())
            {
                if (routines.Contains(routine) && routine.frame < Engine.frameCount && Engine.time + 1e-6 >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
        }
    }

    public static class Engine
    {
        public static int frameCount;
        public static double time;

        // One frame of the given length: Start where due, then Update, then the coroutines that are due.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frameCount++;
            MonoBehaviour.RunFrame();
        }

        // Unloads the scene: every object is destroyed, as when another scene is loaded.
        public static void Clear()
        {
            Time.deltaTime = 0;
            foreach (var gameObject in GameObject.all.ToList())
            {
                Object.Destroy(gameObject);
            }
        }
    }

    public class Transform : Component
    {
        Transform parent;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        /// <summary>
        /// Only adds the parents' offsets, whereas Unity also applies the parents' rotation and
        /// scale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;

        /// <summary>
        /// A null parent throws here, whereas Unity makes the transform a root.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // The resource folder is copied beside the built game; a resource is named without its last extension.
        public static TextAsset Load(string path)
        {
            // Only files directly in this folder match, so a path with a subfolder gives null.
            // Unity instead finds such paths relative to its Resources folders.
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
    }

    public class AudioSource : Behaviour
    {
        // A device: the sound is only logged.
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound: " + clip.name);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the process ends, whereas Unity saves them
        /// to disk.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }
}
