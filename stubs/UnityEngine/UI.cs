// Stand-in for Unity's UI: texts, images, buttons, sliders, input fields, events and the event
// system's raycast. Nothing is drawn; a UI object's place is its RectTransform.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(l => l());
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public bool preserveAspect;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : MonoBehaviour
    {
        float _value;
        /// <summary>Stays within 0..1.</summary>
        public float value { get => _value; set => _value = Mathf.Clamp01(value); }
        public RectTransform handleRect;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();

        /// <summary>Every active UI object whose rect holds the point.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) =>
            raycastResults.AddRange(PlayerLoop.objects.Where(o => o.activeInHierarchy && o.transform is RectTransform r && r.rect.Contains(eventData.position))
                .Select(o => new RaycastResult { gameObject = o }));
    }

    public class PointerEventData
    {
        public Vector2 position;
        /// <summary>
        /// The event system argument is ignored in this stub, whereas Unity's PointerEventData
        /// keeps it as the event system it belongs to.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
