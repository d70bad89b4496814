// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that the game's
// scripts and the host in example/ call. Nothing is drawn or played; Engine.Run plays Unity's frame
// loop: Start, Update, coroutines and 2D trigger overlaps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Component => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        /// <summary>The components of that type on active objects, in the order the scene made them.</summary>
        public static Component[] FindObjectsOfType(Type type) =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component runs no Awake or OnEnable; Start waits for the next
            // frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value)
        {
            // As in Unity, deactivating an object ends the coroutines of its behaviours.
            if (!value)
                foreach (var behaviour in components.OfType<MonoBehaviour>())
                    behaviour.StopAllCoroutines();
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>Runs the named coroutine up to its first yield, then the frame loop resumes it.</summary>
        public void StartCoroutine(string methodName)
        {
            // A coroutine starts here even on an inactive object, where Unity refuses with an
            // error; the frame loop then holds it until the object is active.
            var routine = (IEnumerator)GetType().GetMethod(methodName, Engine.Flags).Invoke(this, null);
            var coroutine = new Engine.Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
        }
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
    }

    /// <summary>The engine's frame loop, run by the host instead of the Unity player.</summary>
    public static class Engine
    {
        public const float FrameLength = 0.02f;
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wait;
        }

        /// <summary>Drops every object, coroutine and setting, before a scene is built again.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            Time.timeScale = 1;
            Application.hasQuit = false;
        }

        /// <summary>Advances the game by that many seconds, in frames of FrameLength.</summary>
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameLength); frames > 0; frames--)
                Frame();
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
                coroutines.Remove(coroutine);
            else
                coroutine.wait = (coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0;
        }

        static void Frame()
        {
            Time.deltaTime = FrameLength * Time.timeScale;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // Coroutines resume here, before Update; Unity resumes them after Update.
            foreach (var coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && coroutine.owner.gameObject.activeSelf
                    && (coroutine.wait -= Time.deltaTime) <= 0)
                    Step(coroutine);
            foreach (var behaviour in Behaviours().Where(b => b.started))
                if (behaviour.gameObject.activeSelf)
                    Send(behaviour, "Update");

            // Triggers: OnTriggerEnter2D on both objects when two enabled circle colliders begin to overlap.
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    float dx = a.transform.position.x - b.transform.position.x;
                    float dy = a.transform.position.y - b.transform.position.y;
                    // Any two live circles that overlap count here, whereas Unity sends trigger
                    // messages only when a collider is a trigger and one of the pair has a
                    // Rigidbody2D.
                    if (!a.Live || !b.Live || dx * dx + dy * dy >= (a.radius + b.radius) * (a.radius + b.radius))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(behaviour, "OnTriggerEnter2D", b);
                    foreach (var behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(behaviour, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        static List<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

        static void Send(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, Flags)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public void Rotate(Vector3 eulers) =>
            eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
        /// <summary>Turns the object about point by angle degrees; the game is 2D, so the axis is taken as
        /// z, and its sign gives the direction.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float degrees = angle * Math.Sign(axis.z), radians = degrees * (float)Math.PI / 180;
            float dx = position.x - point.x, dy = position.y - point.y;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            position = new Vector3(point.x + dx * cos - dy * sin, point.y + dx * sin + dy * cos, position.z);
            Rotate(new Vector3(0, 0, degrees));
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta)
                return target;
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite { }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        /// <summary>
        /// Visible means active here; in Unity it means some camera renders the sprite.
        /// </summary>
        public bool isVisible => gameObject.activeSelf;
    }

    /// <summary>A circle of radius around the object's position.</summary>
    public class Collider2D : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
        internal bool Live => enabled && gameObject.activeSelf;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Camera : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once set; in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// The maximum is never reached here, while Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>Kept in memory for as long as the process runs.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity writes these to disk, so they outlast the process.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host stops once it is set.</summary>
        public static bool hasQuit;
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
        /// <summary>
        /// Only prints and sets hasQuit; unlike Unity, the process and the scene keep running until
        /// the host checks the flag.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            hasQuit = true;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
