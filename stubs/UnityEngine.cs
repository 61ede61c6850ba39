// A plain stand-in for the Unity engine, not Unity: the members that src/ calls, and through Engine the
// engine's part that the host drives. It draws nothing, plays no sound and detects no collisions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public override string ToString() => $"({x:0.###}, {y:0.###})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitRequested; // the host's loop ends on it
        /// <summary>
        /// Quit here only sets the flag; in a Unity player it closes the application.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent adds no required component, unlike Unity, which
        /// adds it.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        internal readonly List<Component> components = new();
        public string name, tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unlike Unity on an active object, no Awake or OnEnable is sent here; a script first
        /// hears Start from Engine.Send, just before its first Update or collision message.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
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
        internal bool started;
    }

    public class SpriteRenderer : Behaviour { }

    public class CircleCollider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        // Every body has unit mass.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class AudioSource : Behaviour
    {
        public bool played;
        public void Play()
        {
            played = true;
            Console.WriteLine($"sound: {gameObject.name}");
        }
    }

    public class LineRenderer : Behaviour
    {
        public int positionCount;
        public Vector3[] positions = new Vector3[0];
        public void SetPositions(Vector3[] points) => positions = points.Take(positionCount).ToArray();
    }

    public class Texture2D
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public enum CursorMode { ForceSoftware }

    public static class Cursor
    {
        public static Texture2D texture; // null is the default cursor
        public static Vector2 hotspot;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }

    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100, CentreX = 400, CentreY = 300; // an 800 x 600 screen

        public static Camera main => Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Unlike Unity, the camera's position and size are ignored: a fixed screen maps its centre
        /// to the world origin at 100 pixels per unit, so screen (900, 200) gives world (5, -1).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(
            (position.x - CentreX) / PixelsPerUnit, (position.y - CentreY) / PixelsPerUnit, position.z);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool pressed, released;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
    }

    // The host's side: what the engine itself does around the scripts.
    public static class Engine
    {
        const float Step = 0.02f, Drag = 5, RestSpeed = 0.05f;

        public static readonly List<GameObject> Objects = new();
        public static readonly Dictionary<int, Action> Scenes = new();
        internal static int activeScene, pendingScene = -1;

        // Drops every object and builds the scene registered under this build index.
        public static void Load(int buildIndex)
        {
            Objects.Clear();
            activeScene = buildIndex;
            Scenes[buildIndex]();
        }

        // The pointer at a screen point, with button 0 pressed or released for one frame.
        public static void Pointer(float x, float y, bool press)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.pressed = press;
            Input.released = !press;
        }

        public static void Frame()
        {
            foreach (var body in Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Step, p.y + body.velocity.y * Step, p.z);
                body.velocity = body.velocity * (1 - Drag * Step);
                if (body.velocity.magnitude < RestSpeed)
                    body.velocity = Vector2.zero;
            }
            foreach (var o in Objects)
                foreach (var script in o.components.OfType<MonoBehaviour>())
                    if (o.activeSelf && script.enabled)
                        Send(script, "Update");
            Input.pressed = Input.released = false;
            if (pendingScene >= 0)
            {
                Load(pendingScene);
                pendingScene = -1;
            }
        }

        // Two objects touch: a head-on hit of equal masses where both have a body.
        public static void Touch(GameObject a, GameObject b)
        {
            if (!Touchable(a) || !Touchable(b))
                return;
            Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
            if (bodyA != null && bodyB != null)
                (bodyA.velocity, bodyB.velocity) = (bodyB.velocity, bodyA.velocity);
            Collide(a, b);
            Collide(b, a);
        }

        static void Collide(GameObject o, GameObject other)
        {
            foreach (var script in o.components.OfType<MonoBehaviour>())
                Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }

        static bool Touchable(GameObject o) => o.activeSelf && o.GetComponent<CircleCollider2D>()?.enabled == true;

        // The scripts' messages are private: found by name, as the engine does. Start comes first, once.
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            if (!script.started)
            {
                script.started = true;
                Send(script, "Start");
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            script.GetType().GetMethod(message, flags)?.Invoke(script, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
