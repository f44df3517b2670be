// Stand-in for the Unity engine (UnityEngine): objects, components, assets and services that the
// game's scripts call, kept as plain data. Not a rebuilt engine: StandIn.Engine plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Holds Unity's engine types as plain data for the game's scripts: a GameObject registers
    /// itself in Engine.objects and keeps a component list headed by its Transform, while
    /// awakening, destruction and coroutines are handed to Engine. Equality and bool conversion
    /// count a destroyed object as null, as in Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.dontDestroy = true; }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(go => go && go.activeInHierarchy).SelectMany(go => go.components).OfType<T>()
                .Concat(Engine.assets.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool dontDestroy;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string value) { return tag == value; }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.AwakeAll(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.Resume(c);
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            T asset = new T { name = typeof(T).Name };
            Engine.assets.Add(asset);
            return asset;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parent == null ? this : parent.root; } }

        /// <summary>
        /// When worldPositionStays is true, only world position and rotation are kept. Unity also
        /// adjusts localScale to keep world scale, but here localScale is left unchanged.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self) localRotation = localRotation * turn;
            else rotation = turn * rotation;
        }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
        public int childCount { get { return children.Count; } }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, unlike Unity, where deltaTime varies from frame to frame; time is
        /// therefore frameCount times 0.02.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static int frameCount { get; internal set; }
        public static float time { get { return frameCount * deltaTime; } }
    }

    public enum KeyCode { None, Space, Escape, A, B, C, D, S, V, W, X, Z, UpArrow, DownArrow, RightArrow, LeftArrow, F1, F2, LeftShift, LeftControl }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static Vector2 mouse, wheel;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static Vector2 mouseScrollDelta { get { return wheel; } }
        /// <summary>
        /// Returns the raw value with no smoothing, unlike Unity, whose GetAxis eases keyboard axes
        /// toward their target.
        /// </summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Pair(KeyCode.D, KeyCode.A) + Pair(KeyCode.RightArrow, KeyCode.LeftArrow);
                case "Vertical": return Pair(KeyCode.W, KeyCode.S) + Pair(KeyCode.UpArrow, KeyCode.DownArrow);
                case "KeyboardHor": return Pair(KeyCode.D, KeyCode.A);
                case "KeyboardVer": return Pair(KeyCode.W, KeyCode.S);
                case "Mouse X": return mouse.x;
                case "Mouse Y": return mouse.y;
                case "Mouse ScrollWheel": return wheel.y * 0.1f;
                default: throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        static float Pair(KeyCode plus, KeyCode minus) { return (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0); }
    }

    public enum CursorLockMode { None, Locked }
    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        // PERSISTENT_DATA_PATH points the save folder elsewhere (the tests use a temporary one).
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and also public properties, but
        /// skips private fields marked SerializeField. Unity's JsonUtility does the opposite on
        /// both counts.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context argument is ignored and the message goes to the console like Log.
        /// </summary>
        public static void LogError(object message, Object context) { Log(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        /// <summary>
        /// Interpolates linearly between neighbouring keys, unlike Unity, which evaluates a Hermite
        /// curve from key tangents; a two-key Linear curve gives the same values either way.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class PhysicMaterial : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; textures.TryGetValue(name, out t); return t; }
    }

    public class MeshFilter : Component { public Mesh sharedMesh; }
    public class Renderer : Component { public Material material; }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class Camera : Behaviour { public float fieldOfView = 60; }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Only appends the name to triggers, which no state machine reads, unlike Unity's
        /// Animator.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public enum ParticleSystemSimulationSpace { Local, World, Custom }

    public class ParticleSystem : Component
    {
        public struct Particle { public Vector3 position, velocity; }
        public class MainModule
        {
            public ParticleSystemSimulationSpace simulationSpace;
            public Transform customSimulationSpace;
        }

        Particle[] particles = new Particle[0];
        public MainModule main { get; } = new MainModule();
        public int particleCount { get { return particles.Length; } }
        /// <summary>
        /// Returns the full particle count even when into is shorter, unlike Unity, which returns
        /// the number of particles written.
        /// </summary>
        public int GetParticles(Particle[] into) { Array.Copy(particles, into, Math.Min(into.Length, particles.Length)); return particles.Length; }
        public void SetParticles(Particle[] from, int size) { particles = from.Take(size).ToArray(); }

        internal void Simulate()
        {
            for (int i = 0; i < particles.Length; i++) particles[i].position += particles[i].velocity * Time.deltaTime;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class SpaceAttribute : PropertyAttribute { }
    public class HideInInspectorAttribute : Attribute { }
    public class SerializeFieldAttribute : Attribute { }
    public class CreateAssetMenuAttribute : Attribute { }
    public class ContextMenuAttribute : Attribute { public ContextMenuAttribute(string itemName) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class DefaultExecutionOrder : Attribute
    {
        public int order;
        public DefaultExecutionOrder(int order) { this.order = order; }
    }
}
