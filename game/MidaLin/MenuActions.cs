/*
 * Supplies this menu's own entries and responses: Preparation adds an Audio submenu holding an
 * On/Off Music toggle, and Confirm and Return receive the path messages Menu sends. Opening Video
 * or Audio loads saved Options values into their toggles; Video/Apply, or leaving Audio back to
 * Options, writes them back and saves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MidaLin
{
    public class MenuActions : MonoBehaviour
    {
        private Menu menu;
        void Awake()
        {
            menu = GetComponent<Menu>();
        }

        public void Preparation()
        {
            menu.Add("Options", "Audio");
            // 'Options/Audio' is looked up below the root menu, and the new toggle's path key is
            // 'Audio/Music'.
            MenuToggle t = menu.Add("Options/Audio", "Music", "Prefabs/Buttons/Toggle").gameObject.AddComponent<MenuToggle>();
            List<string> options = new List<string>();
            options.Add("On");
            options.Add("Off");
            t.options = options;
        }

        /// <summary>
        /// e names the menu being returned to, and GetPreviousMenu tells which submenu was left.
        /// </summary>
        public void Return(string e)
        {
            if (e == "Options")
            {
                if (menu.GetPreviousMenu() == "Audio")
                {
                    Options.Set("Audio/Music", menu.GetIndex("Audio/Music"));
                    Options.Save();
                    GlobalAudio.UpdateAudio();
                }
            }
        }

        public void Confirm(string e)
        {
            if (e == "Menu/Exit")
            {
                Application.Quit();
            }

            if (e == "Menu/Start")
            {
                Global.LoadScene("LevelSelect");
            }

            if (e == "Options/Video")
            {
                // Stored values go onto the source toggles before the Video list is built, since
                // Select sends Confirm before Generate.
                menu.SetIndex("Video/Resolution", Options.Get("Video/Resolution"));
                menu.SetIndex("Video/Display", Options.Get("Video/Display"));
                menu.SetIndex("Video/Anti-aliasing", Options.Get("Video/AntiAliasing"));
                menu.SetIndex("Video/Shadow quality", Options.Get("Video/Shadows"));
                menu.SetIndex("Video/VSync", Options.Get("Video/VerticalSync"));
            }

            if (e == "Video/Apply")
            {
                Options.Set("Video/Resolution", menu.GetIndex("Video/Resolution"));
                Options.Set("Video/Display", menu.GetIndex("Video/Display"));
                Options.Set("Video/AntiAliasing", menu.GetIndex("Video/Anti-aliasing"));
                Options.Set("Video/Shadows", menu.GetIndex("Video/Shadow quality"));
                Options.Set("Video/VerticalSync", menu.GetIndex("Video/VSync"));
                Options.Save();
                // After saving, goes back out of Video.
                menu.ControlBack();
            }

            if (e == "Options/Audio")
            {
                menu.SetIndex("Audio/Music", Options.Get("Audio/Music"));
            }
        }
    }
}
