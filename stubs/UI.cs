// Stand-in for the Unity UI packages (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, TMPro):
// not the packages, only the members that the project and its start call. Nothing is drawn; layout groups
// keep their settings.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public void SetNativeSize() => GetComponent<RectTransform>().sizeDelta = new Vector2(texture.width, texture.height);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class HorizontalOrVerticalLayoutGroup : Behaviour
    {
        public RectOffset padding;
        public float spacing;
        public TextAnchor childAlignment;
        public bool childControlWidth, childControlHeight, childForceExpandWidth, childForceExpandHeight;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        private void OnEnable() => current = this;

        /// <summary>True while the pointer is over a UI element.</summary>
        public bool IsPointerOverGameObject() => Host.pointer && Host.pointer.IsLive && Host.pointer.GetComponent<RectTransform>();
    }

    public class PointerEventData
    {
        /// <summary>
        /// This stub drops its EventSystem argument, unlike Unity, where the event data keeps it as
        /// its event system.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;
    }
}
