// Stand-in for the Unity engine's runtime (part of the UnityEngine stand-in): the scene's objects,
// the messages Unity sends to MonoBehaviours (found by name through the type's hierarchy, the most
// derived first), activation, cloning, destruction and coroutines. StandIn.Engine runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// LateUpdate and FixedUpdate are never sent by this stub, unlike Unity, which calls them every
    /// frame.
    /// </summary>
    internal static class World
    {
        internal static bool BuildingAsset;
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly HashSet<GameObject> _kept = new HashSet<GameObject>();
        static readonly List<Object> _pendingDestroy = new List<Object>();
        static readonly List<Running> _coroutines = new List<Running>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double Now;
        static long _frame;

        class Running
        {
            public MonoBehaviour Owner;
            public IEnumerator Routine;
            public double WakeAt;
            public long SteppedInFrame;
        }

        internal static void AddRoot(GameObject go) { if (!go._isAsset) Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { Roots.Remove(go); }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform._children.ToArray())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static List<(GameObject, bool)> ActiveStates(GameObject go)
        {
            return Tree(go).Select(g => (g, g.activeInHierarchy)).ToList();
        }

        /// <summary>Sends Awake / OnEnable to what became active, OnDisable to what stopped being so.</summary>
        internal static void ApplyActiveStates(List<(GameObject, bool)> before)
        {
            foreach (var (go, was) in before)
            {
                bool now = go.activeInHierarchy;
                if (now == was) continue;
                foreach (var b in go._components.OfType<MonoBehaviour>().ToArray())
                {
                    if (b._destroyed) continue;
                    if (now) Wake(b);
                    else
                    {
                        _coroutines.RemoveAll(r => r.Owner == b);
                        Send(b, "OnDisable");
                    }
                }
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b._awoken) { b._awoken = true; Send(b, "Awake"); }
            if (!b._destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static Component AddComponent(GameObject go, Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            go._components.Add(c);
            // As Unity's serializer does, no serialized string or plain serializable class stays null.
            foreach (var f in SerializedFields(type))
            {
                var ft = f.FieldType;
                if (f.GetValue(c) != null) continue;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsClass && ft.IsSerializable && !ft.IsArray && !ft.IsSubclassOf(typeof(Object)) && !ft.IsSubclassOf(typeof(Delegate)))
                    f.SetValue(c, ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : RuntimeHelpers.GetUninitializedObject(ft));
            }
            if (c is MonoBehaviour b && !go._isAsset)
            {
                _behaviours.Add(b);
                if (wake && go.activeInHierarchy) Wake(b);
            }
            return c;
        }

        /// <summary>The fields Unity serializes: public ones and [SerializeField] ones, below Component.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false))
                        yield return f;
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CopyTree(original, null, map);
            foreach (var pair in map)
            {
                if (!(pair.Key is Component from)) continue;
                foreach (var f in SerializedFields(from.GetType()))
                    f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            }
            ApplyActiveStates(Tree(clone).Select(g => (g, false)).ToList());
            return clone;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, so an instantiated root does not get the
            // "(Clone)" suffix that Unity adds.
            var to = new GameObject(from.name);
            to._activeSelf = from._activeSelf;
            if (parent != null) { RemoveRoot(to); to.transform._parent = parent; parent._children.Add(to.transform); }
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (var c in from._components.Skip(1)) map[c] = AddComponent(to, c.GetType(), false);
            foreach (var child in from.transform._children) CopyTree(child.gameObject, to.transform, map);
            return to;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            // A UnityEvent field comes out of cloning with no listeners here, whereas Unity's
            // Instantiate copies its persistent listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array a && value.GetType().GetElementType().IsSubclassOf(typeof(Object)))
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            // Lists, arrays of non-Object elements and plain serializable class instances stay
            // shared between the original and the clone here, while Unity gives the clone its own
            // copies.
            return value;
        }

        internal static void DestroyLater(Object obj) { if (!_pendingDestroy.Contains(obj)) _pendingDestroy.Add(obj); }

        internal static void DestroyNow(Object obj, bool sendMessages)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in Tree(go).Reverse())
                    foreach (var c in g._components.ToArray()) DestroyNow(c, sendMessages);
                foreach (var g in Tree(go)) g._destroyed = true;
                if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
                RemoveRoot(go);
                return;
            }
            var component = (Component)obj;
            if (component is MonoBehaviour b)
            {
                _coroutines.RemoveAll(r => r.Owner == b);
                if (sendMessages && b._awoken)
                {
                    if (b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                _behaviours.Remove(b);
            }
            component._destroyed = true;
            if (!(component is Transform)) component.gameObject._components.Remove(component);
        }

        internal static void KeepOnReset(Object target)
        {
            _kept.Add(target is Component c ? c.gameObject : (GameObject)target);
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (var root in Roots.ToArray())
            {
                var found = root.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            MethodInfo m;
            if (!_messages.TryGetValue(key, out m))
            {
                for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _messages[key] = m;
            }
            if (m == null) return;
            object result;
            // An exception thrown by a message reaches the caller here and cuts the frame short,
            // whereas Unity logs it and goes on with the other behaviours.
            try { result = m.Invoke(b, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) StartCoroutine(b, routine);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var running = new Running { Owner = owner, Routine = routine };
            _coroutines.Add(running);
            Step(running);
            return new Coroutine();
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _coroutines.RemoveAll(r => r.Owner == owner && r.Routine == routine);
        }

        static void Step(Running r)
        {
            if (!r.Routine.MoveNext()) { _coroutines.Remove(r); return; }
            // Only WaitForSeconds delays a coroutine here; any other yielded value, such as a
            // Coroutine or a WaitUntil, resumes it on the next frame, where Unity would wait on
            // it.
            var wait = r.Routine.Current as WaitForSeconds;
            r.WakeAt = wait == null ? Now : Now + wait.Seconds;
            r.SteppedInFrame = _frame;
        }

        /// <summary>One frame in Unity's order: Start, Update, coroutines, tweens, then the destroys.</summary>
        internal static void Frame(float deltaTime, GameObject clicked)
        {
            _frame++;
            Now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)Now;
            // A click sends enter, down and over in one frame, and never OnMouseUp,
            // OnMouseUpAsButton or OnMouseExit, which Unity sends when the press and the hover
            // end.
            if (clicked != null)
                foreach (var message in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseOver" })
                    foreach (var b in clicked._components.OfType<MonoBehaviour>().ToArray())
                        if (Live(b)) Send(b, message);
            foreach (var b in _behaviours.ToArray())
                if (!b._started && Live(b)) { b._started = true; Send(b, "Start"); }
            foreach (var message in new[] { "Update", "OnGUI" })
                foreach (var b in _behaviours.ToArray())
                    if (b._started && Live(b)) Send(b, message);
            foreach (var r in _coroutines.ToArray())
                if (_coroutines.Contains(r) && r.SteppedInFrame < _frame && r.WakeAt <= Now + 1e-4) Step(r);
            LeanTween.Advance(deltaTime);
            foreach (var obj in _pendingDestroy.ToArray()) DestroyNow(obj, true);
            _pendingDestroy.Clear();
        }

        static bool Live(MonoBehaviour b) { return !b._destroyed && b.gameObject.activeInHierarchy; }

        internal static void Reset()
        {
            foreach (var root in Roots.ToArray())
                if (!_kept.Contains(root)) DestroyNow(root, false);
            _coroutines.RemoveAll(r => r.Owner._destroyed);
            _pendingDestroy.Clear();
        }
    }
}
