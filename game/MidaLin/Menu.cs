/*
 * Builds a navigable menu from a hierarchy of MenuElement objects under menu: each active child of
 * the current node is cloned from its template into holder, and nodes with children open as
 * submenus. Preparation indexes elements by their 'parent/name' path so callers can enable,
 * disable or read toggle values by path, then Generate rebuilds holder for currentMenu. Input
 * arrives through the Control methods and pointer callbacks, which move index and currentElement,
 * while Update scrolls holder and moves the selector to the selected item each frame. Select and
 * ControlBack send Confirm and Return messages with menu paths so another component on the object
 * can react.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MidaLin
{
    public class Menu : MonoBehaviour
    {
        [Header("Settings")]
        public Vector2 size = new Vector2(220, 40);
        public TextAnchor anchor = TextAnchor.LowerLeft;
        public bool transitionAnimation = true;
        public float easeSpeed = 6;

        [Header("Components")]
        public Transform menu;
        private Transform holder;

        /// <summary>
        /// The clones built for currentMenu, in display order; index and a clone's
        /// MenuElement.index are positions in this list.
        /// </summary>
        private List<Transform> items = new List<Transform>();
        /// <summary>
        /// Maps 'parent/name' paths to source elements under menu, not to clones, so changes made
        /// through it show on the next Generate.
        /// </summary>
        private Dictionary<string, Transform> itemCollection = new Dictionary<string, Transform>();
        private Dictionary<string, Transform> components = new Dictionary<string, Transform>();
        private Dictionary<string, Transform> prompts = new Dictionary<string, Transform>();

        private Transform currentMenu;
        private Transform currentElement;
        private Orientation currentOrientation;

        /// <summary>
        /// Selected position in items; set to 0 on entering a submenu and restored from lastIndex
        /// on return.
        /// </summary>
        private int index = 0;
        private Vector2 velocity = Vector2.zero;
        /// <summary>
        /// Name of the submenu most recently left by ControlBack.
        /// </summary>
        private string previousMenu;

        /// <summary>
        /// Fixed x the selector is placed at, computed once in Preparation.
        /// </summary>
        private float center;

        void Awake()
        {
            holder = transform.Find("holder");

            // Both the components and prompts children must exist, since iterating a missing one
            // throws.
            foreach (Transform child in transform.Find("components"))
            {
                components[child.name] = child;
            }

            foreach (Transform child in transform.Find("prompts"))
            {
                prompts[child.name] = child;
            }

            Belrora.Audio.PrepareAudio(GetComponent<AudioSource>(), "UI/Sounds");
            currentMenu = menu;
        }

        void Start()
        {
            // Preparation runs first so elements added by MenuActions exist and center is set
            // before the first build.
            Preparation();
            Generate();
        }

        void Update()
        {
            // In a vertical list, scrolls holder up by the heights of the items above the selection
            // plus 2 per item, the vertical spacing. Example: index 2 with two 40-high items gives
            // 84. A horizontal row stays in place.
            float holderPosition = 0;
            for (int i = 0; currentOrientation == Orientation.Vertical && i < index; i++)
            {
                float itemHeight = items[i].GetComponent<RectTransform>().sizeDelta.y + 2;
                holderPosition += itemHeight;
            }

            RectTransform holderRect = holder.GetComponent<RectTransform>();
            holderRect.offsetMax = Vector2.Lerp(holderRect.offsetMax, new Vector2(holderRect.offsetMax.x, holderPosition), Time.deltaTime * easeSpeed);
            // Keeps the holder offset on whole units, rounded towards the target so that a short
            // step is not undone.
            float holderY = holderRect.offsetMax.y;
            holderY = holderY < holderPosition ? Mathf.Min(Mathf.Ceil(holderY), holderPosition) : Mathf.Max(Mathf.Floor(holderY), holderPosition);
            holderRect.offsetMax = new Vector2(holderRect.offsetMax.x, holderY);

            if (components.ContainsKey("selector"))
            {
                if (holder.gameObject.activeSelf && currentElement != null)
                {
                    RectTransform selectorRect = components["selector"].GetComponent<RectTransform>();

                    // The selector is snapped to x = center, then moved 40% of the way to the
                    // selected item's y each frame, so only the vertical move is eased.
                    components["selector"].position = new Vector3(center, components["selector"].position.y, 0);
                    components["selector"].position = Vector3.Lerp(components["selector"].position, new Vector3(center, currentElement.position.y, 0), 0.4f);
                    // velocity is kept in a field because SmoothDamp carries it between frames
                    // while the selector grows or shrinks to the item's size.
                    selectorRect.sizeDelta = Vector2.SmoothDamp(selectorRect.sizeDelta, currentElement.GetComponent<RectTransform>().sizeDelta, ref velocity, 0.05f);

                    components["selector"].gameObject.SetActive(true);
                }
                else
                {
                    components["selector"].gameObject.SetActive(false);
                }
            }

            if (Input.GetMouseButtonDown(1))
            {
                ControlBack();
            }
        }

        private void Preparation()
        {
            // Inactive items are included so that Enable and Toggle can show them. Their Awake has
            // not run yet, so the path, parent name plus item name, is built here. Add throws on a
            // duplicate path.
            foreach (MenuElement item in menu.GetComponentsInChildren<MenuElement>(true))
            {
                itemCollection.Add(item.transform.parent.name + "/" + item.name, item.transform);
            }

            // MenuActions adds its elements after the loop above, and Add registers them itself.
            if (GetComponent<MenuActions>())
            {
                GetComponent<MenuActions>().Preparation();
            }

            // Example: holder at x 300 with the default width 220 gives a selector x of 190.
            center = holder.position.x - (size.x / 2);
        }

        void Generate()
        {
            items.Clear();

            // Destroy takes effect at the end of the frame, so old clones stay children of holder
            // for now while items is already empty.
            foreach (Transform child in holder)
            {
                Destroy(child.gameObject);
            }

            // DestroyImmediate removes the old layout group before one is added below; a deferred
            // removal would leave it in place when the new one is added.
            if (holder.GetComponent<VerticalLayoutGroup>())
            {
                DestroyImmediate(holder.GetComponent<VerticalLayoutGroup>());
            }

            if (holder.GetComponent<HorizontalLayoutGroup>())
            {
                DestroyImmediate(holder.GetComponent<HorizontalLayoutGroup>());
            }

            // Without a MenuElement on currentMenu, no layout group is added and the previous
            // orientation is kept.
            if (currentMenu.GetComponent<MenuElement>())
            {
                currentOrientation = currentMenu.GetComponent<MenuElement>().orientation;

                if (currentOrientation == Orientation.Horizontal)
                {
                    HorizontalLayoutGroup layout = holder.gameObject.AddComponent<HorizontalLayoutGroup>();
                    layout.padding = new RectOffset(0, 0, 0, 0);
                    layout.spacing = 10;
                    layout.childAlignment = anchor;
                    layout.childControlWidth = false;
                    layout.childControlHeight = false;
                    layout.childForceExpandWidth = false;
                    layout.childForceExpandHeight = false;
                }
                else
                {
                    VerticalLayoutGroup layout = holder.gameObject.AddComponent<VerticalLayoutGroup>();
                    layout.padding = new RectOffset(0, 0, 0, 0);
                    layout.spacing = 2;
                    layout.childAlignment = anchor;
                    layout.childControlWidth = false;
                    layout.childControlHeight = false;
                    layout.childForceExpandWidth = false;
                    layout.childForceExpandHeight = false;
                }
            }

            int itemIndex = 0;
            // Only active children become items, and itemIndex counts only those, so a hidden
            // element leaves no gap in items.
            foreach (Transform item in currentMenu)
            {
                if (item.gameObject.activeSelf)
                {
                    CreateItem(item, itemIndex);
                    itemIndex++;
                }
            }

            if (components.ContainsKey("title"))
            {
                // The title and back prompt appear only below the root menu.
                components["title"].gameObject.SetActive(currentMenu != menu);
                if (currentMenu != menu)
                    components["title"].GetComponent<Text>().text = currentMenu.GetComponent<MenuElement>().title;
            }

            if (prompts.ContainsKey("back"))
            {
                prompts["back"].gameObject.SetActive(currentMenu != menu);
            }
        }

        public GameObject CreateItem(Transform t, int i)
        {
            GameObject menuObject = Instantiate(t.GetComponent<MenuElement>().template, Vector3.zero, Quaternion.identity, holder);
            // The returned MenuElement on the clone is then linked back to this menu, its source
            // and its position.
            MenuElement script = menuObject.CopyComponent(t.GetComponent<MenuElement>());

            if (t.GetComponent<MenuToggle>())
            {
                menuObject.CopyComponent(t.GetComponent<MenuToggle>());
            }

            menuObject.SetActive(true);

            menuObject.name = t.name;
            script.menu = this;
            script.origin = t;
            script.index = i;

            menuObject.GetComponentInChildren<Text>().text = script.title;
            if (script.dataTexture != null)
            {
                menuObject.GetComponentInChildren<RawImage>().texture = script.dataTexture;
                menuObject.GetComponentInChildren<RawImage>().SetNativeSize();
            }

            // Height is at least size.y plus the element's extra height; e.g. a 30-high template
            // with size.y 40 and height 10 becomes 220 by 50.
            float itemHeight = Mathf.Max(menuObject.GetComponent<RectTransform>().sizeDelta.y, size.y);
            menuObject.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, itemHeight + script.height);

            if (transitionAnimation)
            {
                Transform child = menuObject.transform.GetChild(0);
                Vector3 finalPosition = child.localPosition;
                // Held as a float so i/20 and i/30 avoid integer division; item 3 slides for 0.45
                // s after a 0.1 s delay.
                float index = i;

                // Horizontal items rise from 400 units below, vertical ones slide in from 400 to
                // the left.
                if (currentOrientation == Orientation.Horizontal)
                {
                    child.localPosition -= new Vector3(0, 400, 0);
                    iTween.MoveTo(child.gameObject, iTween.Hash("position", finalPosition, "time", 0.3f + (index / 20), "delay", index / 30f, "easetype", "easeOutCubic", "islocal", true));
                }
                else
                {
                    child.localPosition -= new Vector3(400, 0, 0);
                    iTween.MoveTo(child.gameObject, iTween.Hash("position", finalPosition, "time", 0.3f + (index / 20), "delay", index / 30f, "easetype", "easeOutCubic", "islocal", true));
                }
            }

            if (menuObject.GetComponent<MenuToggle>())
            {
                // Runs once the clone is active and sized, filling in its label and chevrons.
                menuObject.GetComponent<MenuToggle>().Preparation();
            }

            // The item at the stored index becomes the selection, which restores the highlight
            // after a rebuild.
            if (i == index)
            {
                UpdateElement(menuObject.transform);
            }

            items.Add(menuObject.transform);
            return menuObject;
        }

        public void UpdateElement(Transform n)
        {
            // The previous element's Skin components go back to Default before the new ones get
            // Selected.
            if (currentElement != null)
            {
                foreach (Skin skin in currentElement.GetComponentsInChildren<Skin>())
                {
                    skin.SetSkin(Skin.Style.Default);
                }
            }

            currentElement = n;
            if (prompts.ContainsKey("choose"))
            {
                // The choose prompt shows only when the new element has a MenuToggle.
                prompts["choose"].gameObject.SetActive(currentElement.GetComponent<MenuToggle>());
            }

            foreach (Skin skin in currentElement.GetComponentsInChildren<Skin>())
            {
                skin.SetSkin(Skin.Style.Selected);
            }
        }

        public void UpdateIndex(int i)
        {
            UpdateElement(items[i]);
        }

        public void ControlSelect(bool mouse = false)
        {
            Select(currentElement);
        }

        public void Select(Transform t)
        {
            // The message carries the shown menu's name and the selected item's name, e.g.
            // 'Options/Video', which MenuActions.Confirm compares against.
            gameObject.SendMessage("Confirm", currentMenu.name + "/" + currentElement.name, SendMessageOptions.DontRequireReceiver);

            // An element whose source has children opens as a submenu: the current node remembers
            // index in lastIndex, and the new list starts at 0.
            if (t.GetComponent<MenuElement>().origin.childCount > 0)
            {
                currentMenu.GetComponent<MenuElement>().lastIndex = index;
                currentMenu = t.GetComponent<MenuElement>().origin;
                index = 0;
                Generate();
            }

            // A toggle steps to its next value instead of playing the confirm sound.
            if (t.GetComponent<MenuToggle>())
            {
                ControlToggleNext();
            }
            else
            {
                Belrora.Audio.Play("UI/Sounds/confirm");
            }
        }

        public void ControlBack()
        {
            // Back is ignored while the EventSystem has a selected object.
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
            {
                return;
            }

            if (currentMenu != menu)
            {
                // previousMenu is set before moving up so Return handlers can tell which submenu
                // was left.
                previousMenu = currentMenu.name;
                currentMenu = currentMenu.parent;
                gameObject.SendMessage("Return", currentMenu.name, SendMessageOptions.DontRequireReceiver);

                // lastIndex -1 means no index was stored, and index keeps its current value.
                if (currentMenu.GetComponent<MenuElement>().lastIndex != -1)
                {
                    index = currentMenu.GetComponent<MenuElement>().lastIndex;
                }
                if (currentMenu.childCount > 0) Generate();
                Belrora.Audio.Play("UI/Sounds/return");
            }
        }

        public void ControlUp()
        {
            if (index > 0)
            {
                index--;
                Belrora.Audio.Play("UI/Sounds/select");
            }
            // The element is reselected even at the top, but the sound plays only on a move.
            UpdateElement(items[index]);
        }

        public void ControlDown()
        {
            if (index < items.Count - 1)
            {
                index++;
                Belrora.Audio.Play("UI/Sounds/select");
            }
            UpdateElement(items[index]);
        }

        public void ControlToggleNext()
        {
            if (currentElement.GetComponent<MenuToggle>())
            {
                currentElement.GetComponent<MenuToggle>().Next();
            }
        }

        public void ControlTogglePrevious()
        {
            if (currentElement.GetComponent<MenuToggle>())
            {
                currentElement.GetComponent<MenuToggle>().Previous();
            }
        }

        public MenuElement Add(string p, string n, string t = null)
        {
            // p is a path below menu for Transform.Find, e.g. 'Options/Audio'.
            Transform parent = menu.Find(p);
            GameObject element = new GameObject(n);
            element.transform.SetParent(parent);
            // Unity runs MenuElement.Awake during AddComponent when the object is active in the
            // hierarchy, which sets path and the default template; a given t then replaces that
            // template.
            MenuElement script = element.AddComponent<MenuElement>();
            if (t != null)
            {
                script.template = Resources.Load<GameObject>(t);
            }
            // Add throws if the path is already registered.
            itemCollection.Add(script.path, script.transform);
            return script;
        }

        public void Enable(string s)
        {
            itemCollection[s].gameObject.SetActive(true);
        }

        public void Disable(string s)
        {
            itemCollection[s].gameObject.SetActive(false);
        }

        public void Toggle(string s)
        {
            GameObject g = itemCollection[s].gameObject;
            g.SetActive(!g.activeSelf);
        }

        public string GetPreviousMenu()
        {
            return previousMenu;
        }

        public void SetIndex(string s, int i)
        {
            // The index goes on the source element, not on any clone; non-toggle elements are left
            // unchanged.
            Transform t = itemCollection[s];
            if (t.GetComponent<MenuToggle>())
            {
                t.GetComponent<MenuToggle>().index = i;
            }
        }

        public int GetIndex(string s)
        {
            // Returns 0 both for a toggle at its first option and for an element without a toggle.
            Transform t = itemCollection[s];
            if (t.GetComponent<MenuToggle>())
            {
                return t.GetComponent<MenuToggle>().index;
            }
            return 0;
        }

        public void PointerEnter(Transform t)
        {
            // Hovering moves index to the hovered clone's position so keyboard steps continue from
            // there.
            index = t.GetComponent<MenuElement>().index;
            UpdateElement(t);
        }

        public void PointerExit(Transform t)
        {

        }
    }
}
