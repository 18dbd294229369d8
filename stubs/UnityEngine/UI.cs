// Stand-in for Unity's UI, events and event system: only the members the game calls.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }

    public class UnityEvent
    {
        private readonly UnityEvent<object> calls = new UnityEvent<object>();
        public void AddListener(UnityAction call) { calls.AddListener(arg => call()); }
        public void Invoke() { calls.Invoke(null); }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Button has no interactable flag here, unlike Unity's, which ignores clicks while that flag
    /// is false.
    /// </summary>
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public Material material;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize;
        public float lineSpacing;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal void Fire(EventTriggerType type)
        {
            foreach (Entry entry in triggers.ToArray()) if (entry.eventID == type) entry.callback.Invoke(new BaseEventData());
        }
    }
}
