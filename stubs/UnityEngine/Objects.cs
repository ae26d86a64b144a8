// A plain stand-in for the Unity engine, written from what the scripts in src/ call, not Unity's code:
// objects, components, the behaviours on them, and vectors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies a GameObject into the scene, each component a copy of the original's fields.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            // Rotation is ignored, and each component is a shallow copy, so a field that points at
            // a component of the original still points there, while Unity redirects such
            // references to the copy.
            copy.components = source.components.Select(component => component.CopyTo(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only GameObjects can be destroyed here; a component throws InvalidCastException,
            // where Unity removes just that component.
            Engine.Destroy((GameObject)obj, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.activeSelf && o.CompareTag(tag));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// Fixed at (1, 0, 0) whatever the rotation, unlike Unity, which derives it from the
        /// rotation.
        /// </summary>
        public Vector3 right = new Vector3(1, 0, 0);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public bool enabled = true;

        public void StartCoroutine(IEnumerator routine)
        {
            // Each yielded value is cast to WaitForSeconds, so yield return null throws here,
            // while Unity resumes after one frame; nothing is returned, unlike Unity's Coroutine.
            Engine.Resume(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.After(this, time, () => Engine.Call(this, methodName));
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            // With no active object tagged MainCamera this throws NullReferenceException, where
            // Unity gives null.
            get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
        }

        // An orthographic camera, 10 units high, over an 800 x 600 pixel screen.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(transform.position.x + (position.x - 400) / 60, transform.position.y + (position.y - 300) / 60, position.z);
        }
    }

    public class Animator : Component
    {
        static Dictionary<int, string> names = new();
        public float entered;
        public string state;

        public static int StringToHash(string name)
        {
            int hash = 0;
            foreach (char letter in name)
            {
                hash = hash * 31 + letter;
            }
            names[hash] = name;
            return hash;
        }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration)
        {
            // Even the state that is playing starts again.
            state = names[stateHashName];
            entered = Time.time;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class SelectionBaseAttribute : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static readonly Vector2 zero = new Vector2(0, 0);

        public float sqrMagnitude
        {
            get { return x * x + y * y; }
        }

        public Vector2 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(sqrMagnitude);
                return length > 0 ? new Vector2(x / length, y / length) : zero;
            }
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 gap = target - current;
            float distance = (float)Math.Sqrt(gap.sqrMagnitude);
            return distance <= maxDistanceDelta ? target : current + gap * (maxDistanceDelta / distance);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180f;

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }
    }
}
