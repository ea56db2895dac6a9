/*
 * Keeps a list of option strings and the chosen index for one toggle entry. Preparation must run
 * before UpdateText, Next or Previous, since it finds the label and both chevron images. Next and
 * Previous step the index, wrapping only when loop is set, then UpdateText refreshes the label and
 * chevrons and copies the index back to the source element.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MidaLin
{
    public class MenuToggle : MonoBehaviour
    {
        public bool loop = false;
        public List<string> options = new List<string>();
        public int index = 0;
        public Text text;
        private Image chevronLeft;
        private Image chevronRight;

        public void Preparation()
        {
            // Index 1 is the second Text; CreateItem writes the title into the first.
            text = GetComponentsInChildren<Text>()[1];
            chevronLeft = transform.Find("button/left").GetComponent<Image>();
            chevronRight = transform.Find("button/right").GetComponent<Image>();
            UpdateText();
        }

        public void UpdateText()
        {
            // Without loop a chevron hides at each end, e.g. On/Off at index 0 shows only the
            // right one.
            if (!loop)
            {
                if (index == 0)
                {
                    chevronLeft.enabled = false;
                }
                else
                {
                    chevronLeft.enabled = true;
                }
                if (index == options.Count - 1)
                {
                    chevronRight.enabled = false;
                }
                else
                {
                    chevronRight.enabled = true;
                }
            }

            if (options.Count > 0)
            {
                text.text = options[index];
            }

            // Menu.GetIndex reads the source, so the value survives the clone being destroyed.
            GetComponent<MenuElement>().origin.GetComponent<MenuToggle>().index = index;
        }

        public void Next()
        {
            if (index < options.Count - 1)
            {
                index++;
                PlaySound();
            }
            else
            {
                if (loop)
                {
                    index = 0;
                    PlaySound();
                }
            }
            UpdateText();
        }

        public void Previous()
        {
            if (index > 0)
            {
                index--;
                PlaySound();
            }
            else
            {
                if (loop)
                {
                    index = options.Count - 1;
                    PlaySound();
                }
            }
            UpdateText();
        }

        private void PlaySound()
        {
            Belrora.Audio.Play("UI/Sounds/toggle");
        }
    }
}
