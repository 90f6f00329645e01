// A stand-in for the Unity engine, not Unity itself: only the members that src/ and example/ call.
// No rendering and no physics; PlayerLoop.RunFrame runs one frame as Unity's player loop does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object o)
        {
            // The removal is immediate, unlike Unity, which destroys at the end of the current
            // frame.
            if (o is Component c) c.gameObject.components.Remove(c);
            else GameObject.all.Remove((GameObject)o);
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new List<GameObject>();
        public readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        internal string Path => transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name;

        // By name, or by a path matched against the end of the object's place in the hierarchy.
        public static GameObject Find(string name) => all.FirstOrDefault(g => ("/" + g.Path).EndsWith("/" + name));

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            c.Call("Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Reaches disabled scripts too, as Unity's messages do.
        public void SendMessage(string method, object value)
        {
            // A method that no component has is skipped silently, unlike Unity, which logs an
            // error when a message has no receiver.
            foreach (var c in components.ToList()) c.Call(method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        /// <summary>
        /// This position ignores the parent, unlike Unity, where position is in world space and a
        /// child moves with its parent.
        /// </summary>
        public Vector3 position;
        public Transform parent;
        public Transform Find(string path) => GameObject.all.FirstOrDefault(g => g.Path == gameObject.Path + "/" + path)?.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class SpriteRenderer : Behaviour { }
    public class Collider2D : Component { }
    public class Collision2D { public GameObject gameObject; }
    public class Rigidbody2D : Component { public Vector2 velocity; }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        // Moves toward target by at most maxDistanceDelta, without passing it.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            var length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length <= maxDistanceDelta) return target;
            var k = maxDistanceDelta / length;
            return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
        }
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, BackQuote, LeftArrow, RightArrow, Mouse0, Mouse1 }

    public static class Input
    {
        // The project's Input Manager settings.
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { ["重新开始"] = KeyCode.BackQuote };
        static readonly Dictionary<string, (KeyCode negative, KeyCode positive)> axes =
            new Dictionary<string, (KeyCode, KeyCode)> { ["水平移动"] = (KeyCode.LeftArrow, KeyCode.RightArrow) };

        // The keys and mouse buttons held in this frame and in the last one.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool anyKeyDown => held.Any(k => !last.Contains(k));
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => last.Contains(KeyCode.Mouse0 + button) && !held.Contains(KeyCode.Mouse0 + button);
        public static bool GetButtonDown(string name) => GetKeyDown(buttons[name]);
        public static float GetAxis(string name) => (held.Contains(axes[name].positive) ? 1 : 0) - (held.Contains(axes[name].negative) ? 1 : 0);
    }

    public static class Time
    {
        // A frame lasts a tenth of a second.
        internal static int frameCount;
        public static float time => frameCount / 10f;
        public static float unscaledTime => time;
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerLoop
    {
        // Start before a script's first Update, then the frame's physics messages, then Update;
        // then the input becomes the last frame's, time advances and a pending scene load happens.
        public static void RunFrame(Action physics = null)
        {
            foreach (var script in Scripts()) Begin(script);
            physics?.Invoke();
            foreach (var script in Scripts())
            {
                Begin(script);
                script.Call("Update");
            }
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>();
            Time.frameCount++;
            var scene = SceneManagement.SceneManager.pending;
            SceneManagement.SceneManager.pending = null;
            if (scene == null) return;
            GameObject.all.Clear();
            SceneManagement.SceneManager.scenes[scene]();
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList().Where(s => s.enabled);

        static void Begin(MonoBehaviour script)
        {
            if (script.started) return;
            script.started = true;
            script.Call("Start");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // How each scene is built, registered by name.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        public static void LoadScene(string name) => pending = name;
    }
}
