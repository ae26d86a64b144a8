// A plain stand-in for the Unity engine, written from what the scripts in src/ call, not Unity's code:
// frames, 2D physics of boxes with no collision response, time, input, saved ints and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Runs the scene's objects frame by frame; the host registers how each scene is built.
    public static class Engine
    {
        public static List<GameObject> objects = new();
        public static Dictionary<string, Action> scenes = new();
        public static string scene;
        internal static string next;
        static List<(MonoBehaviour owner, int due, Action action)> timers = new();
        static List<(GameObject target, int due)> destroyed = new();

        public static int Frames(float seconds)
        {
            return (int)Math.Round(seconds / Time.deltaTime);
        }

        // Replaces the scene with the one built under the name, and starts its scripts.
        public static void Load(string name)
        {
            objects.Clear();
            timers.Clear();
            destroyed.Clear();
            Physics2D.Clear();
            next = null;
            scene = name;
            scenes[name]();
            Send(null);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Send("FixedUpdate");
            Physics2D.Step();
            Send("Update");
            foreach (var timer in timers.FindAll(t => t.due <= Time.frameCount))
            {
                timers.Remove(timer);
                // Invokes and coroutines end with their object.
                if (objects.Contains(timer.owner.gameObject))
                {
                    timer.action();
                }
            }
            Send("LateUpdate");
            foreach (var gone in destroyed.FindAll(d => d.due <= Time.frameCount))
            {
                destroyed.Remove(gone);
                objects.Remove(gone.target);
            }
            if (next != null)
            {
                Load(next);
            }
        }

        internal static void Destroy(GameObject target, float seconds)
        {
            destroyed.Add((target, Time.frameCount + Frames(seconds)));
        }

        internal static void After(MonoBehaviour owner, float seconds, Action action)
        {
            timers.Add((owner, Time.frameCount + Frames(seconds), action));
        }

        // Runs a coroutine to its next WaitForSeconds, and resumes it when that time has passed.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                After(owner, ((WaitForSeconds)routine.Current).seconds, () => Resume(owner, routine));
            }
        }

        // Sends the message to the active objects' enabled scripts; one that has not started starts first.
        static void Send(string message)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
                {
                    if (o.activeSelf && !script.started)
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
                    if (o.activeSelf && message != null && script.enabled)
                    {
                        Call(script, message);
                    }
                }
            }
        }

        internal static void Send(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                Call(script, message, argument);
            }
        }

        // Unity's messages are the scripts' own methods, private ones too, found by name.
        internal static void Call(MonoBehaviour script, string message, params object[] arguments)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(script, arguments);
            }
        }
    }

    public static class Time
    {
        public const float deltaTime = 0.02f;
        public const float fixedDeltaTime = 0.02f;

        public static int frameCount { get; internal set; }

        public static float time
        {
            get { return frameCount * deltaTime; }
        }
    }

    public enum KeyCode
    {
        LeftShift
    }

    // What the host holds: the raw axes, the held keys, the mouse and its left button.
    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<KeyCode> keys = new();
        public static Vector3 mousePosition;
        public static bool leftButtonDown;

        public static float GetAxisRaw(string axisName)
        {
            return axes.GetValueOrDefault(axisName);
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && leftButtonDown;
        }
    }

    // Keeps ints by key while the program runs.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new();

        public static int GetInt(string key, int defaultValue)
        {
            return values.GetValueOrDefault(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void Save()
        {
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;

        // Mass 1: an impulse adds the force to the velocity.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            linearVelocity += force;
        }
    }

    // A box of the given size around the transform's position plus the offset.
    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(Collider2D other)
        {
            Vector2 gap = (Vector2)transform.position + offset - ((Vector2)other.transform.position + other.offset);
            return Math.Abs(gap.x) * 2 < size.x + other.size.x && Math.Abs(gap.y) * 2 < size.y + other.size.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> ignored = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static void Step()
        {
            List<Collider2D> colliders = new();
            foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
            {
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    o.transform.position += (Vector3)(body.linearVelocity * Time.fixedDeltaTime);
                }
                colliders.AddRange(o.GetComponents<Collider2D>());
            }

            HashSet<(Collider2D, Collider2D)> now = new();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (a.gameObject != b.gameObject && !ignored.Contains((a, b)) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }

            foreach ((Collider2D a, Collider2D b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!touching.Contains((a, b)))
                {
                    Contact(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                }
                if (trigger)
                {
                    Contact(a, b, "OnTriggerStay2D");
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                {
                    Contact(a, b, "OnTriggerExit2D");
                }
            }
            touching = now;
        }

        // Sends the message to the scripts of both objects, each told of the other.
        static void Contact(Collider2D a, Collider2D b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            Engine.Send(a.gameObject, message, trigger ? b : new Collision2D { gameObject = b.gameObject });
            Engine.Send(b.gameObject, message, trigger ? a : new Collision2D { gameObject = a.gameObject });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene replaces the current one at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.next = sceneName;
        }
    }
}
