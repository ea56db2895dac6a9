/*
 * Polls the keyboard each frame and forwards presses to the Menu on the same object: W/S or arrows
 * move, space or enter selects, escape goes back, and A/D or left/right step a toggle.
 */
using UnityEngine;

namespace MidaLin
{
    public class MenuControls : MonoBehaviour
    {
        private Menu menu;

        void Awake()
        {
            menu = GetComponent<Menu>();
        }

        void Update()
        {
            if (Input.GetKeyDown("w") || Input.GetKeyDown("up"))
            {
                menu.ControlUp();
            }

            if (Input.GetKeyDown("s") || Input.GetKeyDown("down"))
            {
                menu.ControlDown();
            }

            // 'return' is the main Enter key and 'enter' the keypad one.
            if (Input.GetKeyDown("space") || Input.GetKeyDown("return") || Input.GetKeyDown("enter"))
            {
                menu.ControlSelect();
            }

            if (Input.GetKeyDown("escape"))
            {
                menu.ControlBack();
            }

            if (Input.GetKeyDown("a") || Input.GetKeyDown("left"))
            {
                menu.ControlTogglePrevious();
            }

            if (Input.GetKeyDown("d") || Input.GetKeyDown("right"))
            {
                menu.ControlToggleNext();
            }
        }
    }
}
