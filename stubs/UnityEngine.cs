// Stand-in for the Unity engine (UnityEngine), which no registry serves: the members the game's
// scripts call, running them the way Unity does. GameObject trees of components, MonoBehaviour
// messages found by name, coroutines, Instantiate cloning a tree, Destroy at the end of the frame and
// Unity's null for destroyed objects live here and in World.cs; StandIn.Engine drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            return World.Clone((GameObject)original);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static void Destroy(Object obj) { World.DestroyLater(obj); }
        public static void DestroyImmediate(Object obj) { World.DestroyNow(obj, true); }
        public static void DontDestroyOnLoad(Object target) { World.KeepOnReset(target); }
        public static T FindObjectOfType<T>() where T : Object { return World.FindObjectOfType<T>(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal readonly bool _isAsset;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            _isAsset = World.BuildingAsset;
            World.AddRoot(this);
            AddComponent(typeof(RectTransform));
        }

        public Transform transform { get { return (Transform)_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return !_isAsset && !_destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == _activeSelf) return;
            var before = World.ActiveStates(this);
            _activeSelf = value;
            World.ApplyActiveStates(before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return World.AddComponent(this, type, true); }

        public T GetComponent<T>()
        {
            foreach (var c in _components) if (c is T t && !c._destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = Collect<T>(includeInactive, true);
            return all.Count > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(includeInactive, true).ToArray(); }

        /// <summary>The object asked is always searched; its children only when active, unless inactive ones are included.</summary>
        List<T> Collect<T>(bool includeInactive, bool asked)
        {
            var found = new List<T>();
            if (!asked && !includeInactive && !activeInHierarchy && !_isAsset) return found;
            foreach (var c in _components) if (c is T t && !c._destroyed) found.Add(t);
            foreach (var child in transform._children.ToArray())
                found.AddRange(child.gameObject.Collect<T>(includeInactive, false));
            return found;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        [SerializeField] Vector3 _localPosition;
        [SerializeField] Vector3 _localScale = Vector3.one;
        [SerializeField] Vector3 _eulerAngles;

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 eulerAngles { get { return _eulerAngles; } }

        /// <summary>World position: the parents' positions added up (the stand-in has no rotation or scale of space).</summary>
        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            var before = World.ActiveStates(gameObject);
            if (_parent != null) _parent._children.Remove(this); else World.RemoveRoot(gameObject);
            _parent = p;
            if (p != null) p._children.Add(this); else World.AddRoot(gameObject);
            if (worldPositionStays) position = world;
            World.ApplyActiveStates(before);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                current = current._children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public void DetachChildren() { foreach (var child in _children.ToArray()) child.SetParent(null); }
        public void Rotate(Vector3 axis, float angle) { _eulerAngles = _eulerAngles + axis * angle; }
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 _sizeDelta;
        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Rect rect { get { return new Rect(-_sizeDelta.x / 2f, -_sizeDelta.y / 2f, _sizeDelta.x, _sizeDelta.y); } }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started;
        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { World.StopCoroutine(this, routine); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum SystemLanguage { English, Russian, ChineseSimplified }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static Touch[] _touches = new Touch[0];
        internal static int _mouseButtonDown = -1;
        internal static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
        public static int touchCount { get { return _touches.Length; } }
        public static Touch GetTouch(int index) { return _touches[index]; }
        public static bool GetMouseButtonDown(int button) { return _mouseButtonDown == button; }
        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
    }

    public static class Random
    {
        internal static System.Random _random = new System.Random(0);
        public static float value { get { return (float)_random.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        internal static readonly List<string> _openedUrls = new List<string>();
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) { _openedUrls.Add(url); }
    }

    public sealed class Camera : Behaviour
    {
        float? _aspect;
        public float orthographicSize = 5f;
        public int pixelWidth = 1080, pixelHeight = 1920;

        /// <summary>The screen's width over its height unless set.</summary>
        public float aspect { get { return _aspect ?? (float)pixelWidth / pixelHeight; } set { _aspect = value; } }

        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        /// <summary>Orthographic mapping of a screen point (pixels) to the world around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = 2f * orthographicSize;
            return new Vector3((p.x / pixelWidth - 0.5f) * h * aspect, (p.y / pixelHeight - 0.5f) * h, p.z) + transform.position;
        }
    }

    public class RuntimeAnimatorController : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        /// <summary>Stand-in's own: the state last played.</summary>
        public string PlayedState { get; private set; }

        public void Play(string stateName) { PlayedState = stateName; }

        /// <summary>The stand-in knows its states by name only, so no hash names one of them.</summary>
        public void Play(int stateNameHash) { }

        public void SetBool(string name, bool value) { _bools[name] = value; }
        public bool GetBool(string name) { bool v; return _bools.TryGetValue(name, out v) && v; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true)
        {
            foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) p.isPlaying = true;
        }

        public void Stop() { isPlaying = false; }
    }

    public sealed class SpriteRenderer : Component { public Color color = Color.white; }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        /// <summary>Clips here are blank placeholders of no length, so a one-shot ends as it starts.</summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }
}
