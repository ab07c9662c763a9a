// A stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// and its host call, doing Unity's plain work for them. No renderer and no physics engine.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
        public override string ToString() => $"RGB({r:F3}, {g:F3}, {b:F3})";
    }

    public enum KeyCode { None, Minus }

    public static class Mathf
    {
        public const float PI = (float)System.Math.PI;
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Cos(float f) => (float)System.Math.Cos(f);
        public static float Sin(float f) => (float)System.Math.Sin(f);
        public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
        public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0F, 1F);
        public static float LerpAngle(float a, float b, float t) => Lerp(a, a + ((b - a) % 360 + 540) % 360 - 180, t);
        public static int RoundToInt(float f) => (int)System.Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    // The host sets these for each frame.
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int mouseButtonDown = -1;
        public static KeyCode keyDown;
        public static bool GetMouseButtonDown(int button) => button == mouseButtonDown;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Removes the object from the scene at once, unlike Unity, which destroys it after the
        /// current Update loop; a component passed here removes nothing, where Unity would remove
        /// that component.
        /// </summary>
        public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);

        /// <summary>
        /// The rotation argument is ignored and no children are copied, unlike Unity, which applies
        /// the rotation and clones the hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            return clone as T;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public sealed class GameObject : Object
    {
        // The scene's objects, in the order the host runs them.
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// Sends OnEnable to this object alone, even under a hidden parent, and nothing on
        /// deactivation; Unity enables scripts only when the object becomes active in the
        /// hierarchy, includes its children and sends OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool enabling = value && !activeSelf;
            activeSelf = value;
            if (enabling) { SendMessage("OnEnable"); }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the named method on each of this object's scripts that has it, as Unity calls Start, Update and events.
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (var script in components.OfType<MonoBehaviour>())
            {
                script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Transform parent { get; private set; }
        readonly List<Transform> _children = new List<Transform>();
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform newParent)
        {
            // The old parent keeps this transform in its child list, unlike Unity, which moves it
            // to the new parent.
            parent = newParent;
            newParent._children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // A force over one frame on a mass of 1.
        public void AddForce(float x, float y, float z) => velocity = velocity + new Vector3(x, y, z) * Time.deltaTime;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    // A perspective camera with a field of view of 60° on an 800x600 screen, placed by its transform and turned by its pitch and yaw.
    public class Camera : Component
    {
        const float Width = 800, Height = 600, HalfViewHeight = 0.57735F; // tan(60° / 2)

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 point)
        {
            Vector3 d = point + transform.position * -1F;
            float yaw = transform.eulerAngles.y * Mathf.PI / 180, pitch = transform.eulerAngles.x * Mathf.PI / 180;
            float x = d.x * Mathf.Cos(yaw) - d.z * Mathf.Sin(yaw), flat = d.x * Mathf.Sin(yaw) + d.z * Mathf.Cos(yaw);
            float y = d.y * Mathf.Cos(pitch) + flat * Mathf.Sin(pitch), z = flat * Mathf.Cos(pitch) - d.y * Mathf.Sin(pitch);
            float halfHeight = z * HalfViewHeight;
            return new Vector3(0.5F + x / (2 * halfHeight * Width / Height), 0.5F + y / (2 * halfHeight), z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Width, position.y / Height, position.z);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text;
    }
}
