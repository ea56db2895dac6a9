/*
 * Adds one label per supported screen mode to the MenuToggle on the same object, in
 * Screen.resolutions order, which is the list Options indexes.
 */
using UnityEngine;

namespace MidaLin
{
    public class Resolutions : MonoBehaviour
    {
        private void Awake()
        {
            MenuToggle toggle = GetComponent<MenuToggle>();
            foreach (Resolution resolution in Screen.resolutions)
            {
                toggle.options.Add(resolution.width + " × " + resolution.height + " (" + resolution.refreshRate + "Hz)");
            }
        }
    }
}
