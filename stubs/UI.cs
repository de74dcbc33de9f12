// Engine stand-in (not the engine): UI, events, scene management and text components, holding
// only what the game's scripts call. See shared/STANDIN.md.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T value);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => new List<UnityAction>(listeners).ForEach(l => l());
    }

    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> call) => listeners.Add(call);
        public void Invoke(T value) => new List<UnityAction<T>>(listeners).ForEach(l => l(value));
    }
}

namespace UnityEngine.UI
{
    /// <summary>A copied Button has its own listeners.</summary>
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>Setting a new value tells the listeners.</summary>
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        internal override void CopyState(Component from)
        {
            base.CopyState(from);
            current = ((Slider)from).current;
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        internal override void CopyState(Component from)
        {
            base.CopyState(from);
            sprite = ((Image)from).sprite;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>No other handler reads a press here, so using it changes nothing.</summary>
    public class PointerEventData
    {
        public void Use() { }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>The host taps the board directly, so the pointer is never over the UI then.</summary>
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; } = new EventSystem();
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string name) => StandIn.Engine.RequestScene(name);
    }
}

namespace UnityEngine.Rendering
{
    internal static class Empty { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";

        internal override void CopyState(UnityEngine.Component from)
        {
            base.CopyState(from);
            text = ((TMP_Text)from).text;
        }
    }

    public class TMP_InputField : UnityEngine.Behaviour
    {
        public string text = "";

        internal override void CopyState(UnityEngine.Component from)
        {
            base.CopyState(from);
            text = ((TMP_InputField)from).text;
        }
    }
}
