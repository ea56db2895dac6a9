/*
 * Holds one menu entry's settings and, on the clones Menu builds, forwards pointer events to that
 * Menu. Awake fills an empty title with the object's name and a missing template with the default
 * button prefab, and sets path to 'parent/name'. Hovering selects the clone; a left click selects
 * it, or for a toggle steps by the side clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MidaLin
{
    public class MenuElement : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
    {
        [Header("Settings")]
        public string title;
        public GameObject template;
        public float height;
        public bool disabled;

        [Header("Data")]
        public Texture dataTexture;
        /// <summary>
        /// On a clone, the source element it was built from.
        /// </summary>
        [HideInInspector]
        public Transform origin;
        [HideInInspector]
        public Menu menu;
        public Orientation orientation = Orientation.Vertical;
        /// <summary>
        /// -1 until this node is left for one of its submenus.
        /// </summary>
        [HideInInspector]
        public int lastIndex = -1;
        [HideInInspector]
        public int index;
        [HideInInspector]
        public string path;

        void Awake()
        {
            if (title == "" || title == null)
            {
                title = transform.name;
            }
            if (template == null)
            {
                template = Resources.Load<GameObject>("Prefabs/Buttons/Default");
            }
            path = "/" + transform.name;
            if (transform.parent)
            {
                path = transform.parent.name + path;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            menu.PointerEnter(transform);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (Input.GetMouseButton(0))
            {
                if (GetComponent<MenuToggle>())
                {
                    RectTransform rectTransform = GetComponent<RectTransform>();
                    // Example: x 300 with width 220 puts the split at 410; clicks there or to the
                    // right step forward.
                    float rightToggleArea = transform.position.x + (rectTransform.sizeDelta.x / 2);

                    if (Input.mousePosition.x >= rightToggleArea)
                    {
                        menu.ControlToggleNext();
                    }
                    else
                    {
                        menu.ControlTogglePrevious();
                    }
                }
                else
                {
                    menu.ControlSelect(true);
                }
            }
        }
    }
}
