// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// the graphics, buttons and events the game's scripts use. StandIn.Engine.Press clicks a button the
// way the event system does.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public abstract class UnityEventBase { }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }
        public void Invoke() { foreach (var call in _listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        void Awake() { current = this; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }

    public class Image : Graphic { public float fillAmount = 1f; }

    public class Text : Graphic { public string text = ""; }

    public class Selectable : MonoBehaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : MonoBehaviour { public float horizontalNormalizedPosition; }
}
