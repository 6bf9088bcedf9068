// Stand-in for Unity's UI and event modules (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// only the members that the game's scripts and the host call.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour, ISubmitHandler
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// Always invokes onClick, whereas Unity's Button first checks that it is active and
        /// interactable.
        /// </summary>
        public void OnSubmit(BaseEventData eventData)
        {
            onClick.Invoke();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface ISubmitHandler
    {
        void OnSubmit(BaseEventData eventData);
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static EventFunction<ISubmitHandler> submitHandler = (handler, eventData) => handler.OnSubmit(eventData);

        // Calls the function on each handler of that kind on the target; true when there was one.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> function)
        {
            // Includes handlers on inactive objects and disabled components, which Unity's
            // ExecuteEvents skips.
            var handlers = target.components.OfType<T>().ToList();
            handlers.ForEach(handler => function(handler, eventData));
            return handlers.Count > 0;
        }
    }
}
