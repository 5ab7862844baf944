// The stand-in's own driver (not a Unity API): lets a host or a test run frames, press buttons,
// click objects, touch the screen, press keys, reset the world and print the screen.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    public static class Engine
    {
        public const float FrameTime = 0.05f;

        public static IReadOnlyList<string> OpenedUrls { get { return Application._openedUrls; } }

        public static void Frame() { Frame(null); }

        static void Frame(GameObject clicked)
        {
            World.Frame(FrameTime, clicked);
            Input._mouseButtonDown = -1;
            Input._keysDown.Clear();
        }

        /// <summary>Runs frames until the given seconds have passed.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < seconds / FrameTime - 1e-3; i++) Frame();
        }

        /// <summary>An object by its path from a root of the scene, as "Game/View/Shop".</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Split(new[] { '/' }, 2);
            foreach (var root in World.Roots.ToArray())
                if (root.name == parts[0])
                {
                    var found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                    if (found != null) return found.gameObject;
                }
            return null;
        }

        /// <summary>Presses the object's button as the event system does: selected, then clicked if it can be.</summary>
        public static void Press(GameObject go)
        {
            if (EventSystem.current == null) new GameObject("EventSystem").AddComponent<EventSystem>();
            EventSystem.current.SetSelectedGameObject(go);
            var button = go.GetComponent<Button>();
            if (go.activeInHierarchy && button.interactable) button.onClick.Invoke();
        }

        /// <summary>Runs a frame with the primary mouse button going down over the object.</summary>
        public static void Click(GameObject go)
        {
            Input._mouseButtonDown = 0;
            Frame(go);
        }

        /// <summary>Sets the touches that stay on the screen until the next call.</summary>
        public static void Touch(params Touch[] touches) { Input._touches = touches; }

        /// <summary>Runs a frame with the key going down.</summary>
        public static void PressKey(KeyCode key)
        {
            Input._keysDown.Add(key);
            Frame();
        }

        /// <summary>Drops the scene (all but the objects kept on load), tweens, messages, store and input.</summary>
        public static void Reset()
        {
            World.Reset();
            LeanTween.Reset();
            Messenger.Cleanup();
            UnityEngine.Purchasing.Store.Reset();
            Input._touches = new Touch[0];
            Application._openedUrls.Clear();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            UnityEngine.Random._random = new System.Random(0);
        }

        /// <summary>The active objects, indented by depth, with their texts.</summary>
        public static string Screen()
        {
            var s = new StringBuilder();
            foreach (var root in World.Roots.ToArray()) Print(root.transform, 0, s);
            return s.ToString();
        }

        static void Print(Transform t, int depth, StringBuilder s)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var text = t.GetComponent<TMPro.TMP_Text>()?.text ?? t.GetComponent<Text>()?.text;
            s.Append(' ', depth * 2).Append(t.name).AppendLine(string.IsNullOrEmpty(text) ? "" : ": " + text);
            foreach (var child in t._children.ToArray()) Print(child, depth + 1, s);
        }
    }
}
