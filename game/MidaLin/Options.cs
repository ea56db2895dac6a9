/*
 * Loads video settings from PlayerPrefs, writes defaults for any missing keys, and applies them to
 * the screen and quality settings. Awake caches the monitor's mode list in the static array before
 * calling SetOptions, which reads that array, so Awake must run before SetOptions or Save is used.
 * Get and Set read and write single integer keys, and Save reapplies every setting and flushes
 * PlayerPrefs to storage.
 */
using UnityEngine;

namespace MidaLin
{
    public class Options : MonoBehaviour
    {
        /// <summary>
        /// Shared list of supported modes; the stored "Video/Resolution" value is an index into it.
        /// </summary>
        public static Resolution[] resolutions;

        private void Awake ()
        {
            resolutions = Screen.resolutions;
            SetOptions();
        }

        public static void SetOptions ()
        {
            // Starting from the current display mode means that, with no usable stored index, the
            // screen keeps its present resolution.
            int width = Screen.currentResolution.width;
            int height = Screen.currentResolution.height;
            int refreshRate = Screen.currentResolution.refreshRate;
            FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;

            // A stored index past the end of the list, e.g. after a monitor change, is replaced
            // like a missing one.
            if (PlayerPrefs.HasKey("Video/Resolution") && PlayerPrefs.GetInt("Video/Resolution") < resolutions.Length)
            {
                int resolutionIndex = PlayerPrefs.GetInt("Video/Resolution");
                width = resolutions[resolutionIndex].width;
                height = resolutions[resolutionIndex].height;
                refreshRate = resolutions[resolutionIndex].refreshRate;
            }
            else
            {
                // Finds the current mode's position in the list and stores it, so the menu shows
                // the active resolution; if no entry matches width, height and refresh rate,
                // nothing is stored.
                int count = 0;
                foreach (Resolution res in resolutions)
                {
                    if (res.width == width && res.height == height && res.refreshRate == refreshRate)
                    {
                        PlayerPrefs.SetInt("Video/Resolution", count);
                        break;
                    }
                    count++;
                }
            }

            if (PlayerPrefs.HasKey("Video/Display"))
            {
                // Codes 0, 1 and 2 select borderless window, exclusive full screen and windowed;
                // any other code keeps borderless window without rewriting the key.
                switch (PlayerPrefs.GetInt("Video/Display"))
                {
                    case 0:
                        fullScreenMode = FullScreenMode.FullScreenWindow;
                        break;
                    case 1:
                        fullScreenMode = FullScreenMode.ExclusiveFullScreen;
                        break;
                    case 2:
                        fullScreenMode = FullScreenMode.Windowed;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                PlayerPrefs.SetInt("Video/Display", 0);
            }
            Screen.SetResolution(width, height, fullScreenMode, refreshRate);

            // Missing keys get their defaults written back, so later Get calls return the value in
            // effect: 2 antialiasing samples, and vsync on every frame.
            if (!PlayerPrefs.HasKey("Video/AntiAliasing"))
            {
                PlayerPrefs.SetInt("Video/AntiAliasing", 2);
            }
            QualitySettings.antiAliasing = PlayerPrefs.GetInt("Video/AntiAliasing");

            if (!PlayerPrefs.HasKey("Video/VerticalSync"))
            {
                PlayerPrefs.SetInt("Video/VerticalSync", 1);
            }
            QualitySettings.vSyncCount = PlayerPrefs.GetInt("Video/VerticalSync");

            if (!PlayerPrefs.HasKey("Video/Shadows"))
            {
                PlayerPrefs.SetInt("Video/Shadows", 3);
            }

            // Level 0 turns shadows off, and 1 to 3 raise the shadow map resolution, so the
            // default 3 gives VeryHigh; other values leave the quality settings unchanged.
            switch (PlayerPrefs.GetInt("Video/Shadows"))
            {
                case 0:
                    QualitySettings.shadowResolution = ShadowResolution.Low;
                    QualitySettings.shadows = ShadowQuality.Disable;
                    break;
                case 1:
                    QualitySettings.shadowResolution = ShadowResolution.Low;
                    QualitySettings.shadows = ShadowQuality.All;
                    break;
                case 2:
                    QualitySettings.shadowResolution = ShadowResolution.Medium;
                    QualitySettings.shadows = ShadowQuality.All;
                    break;
                case 3:
                    QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                    QualitySettings.shadows = ShadowQuality.All;
                    break;
                default:
                    break;
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns 0 for a key that was never written.
        /// </summary>
        public static int Get (string s)
        {
            if (PlayerPrefs.HasKey(s))
            {
                return PlayerPrefs.GetInt(s);
            }
            return 0;
        }

        /// <summary>
        /// Only stores the value; nothing takes effect until Save calls SetOptions.
        /// </summary>
        public static void Set (string s, int i)
        {
            PlayerPrefs.SetInt(s, i);
        }

        public static void Save ()
        {
            SetOptions();
        }
    }
}
