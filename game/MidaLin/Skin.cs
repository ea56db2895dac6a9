/*
 * Applies a colour, and optionally a sprite, to whichever Image, RawImage or Text sits on the same
 * object, but only when the requested style equals this component's style; other requests change
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MidaLin
{
    public class Skin : MonoBehaviour
    {
        public enum Style { Default, Selected, Disabled };
        public Style style;

        [Header("Settings")]
        public Color color;
        public Sprite image;

        public void SetSkin (Style s)
        {
            if (style == s)
            {
                if (GetComponent<Image>())
                {
                    GetComponent<Image>().color = color;
                    // A null sprite keeps the Image's current sprite, so only the colour changes.
                    if (image != null)
                    {
                        GetComponent<Image>().sprite = image;
                    }
                }
                // RawImage and Text receive only the colour, even when a sprite is set.
                if (GetComponent<RawImage>())
                {
                    GetComponent<RawImage>().color = color;
                }
                if (GetComponent<Text>())
                {
                    GetComponent<Text>().color = color;
                }
            }
        }
    }
}
