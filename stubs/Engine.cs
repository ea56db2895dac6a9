// Stand-in for the Unity engine's static services (Time, Input, Debug, Resources, PlayerPrefs, Screen,
// QualitySettings, Cursor, Application, SceneManager) and its small types: not the engine, only the members
// that the project and its start call. Screen, QualitySettings and Cursor keep what is set so the start can print it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Host.deltaTime;
        /// <summary>
        /// Fixed at 0.02 s here; Unity's default is the same, but there it can be set.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.mousePosition;
        public static bool GetKeyDown(string name) => Host.keys.Contains(name);
        public static bool GetMouseButtonDown(int button) => Host.buttonsDown[button];
        public static bool GetMouseButton(int button) => Host.buttons[button];
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.log(message?.ToString() ?? "Null");
    }

    public static class Application
    {
        /// <summary>Saves PlayerPrefs, as the engine does on quitting, and ends the start.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.quit = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.assets.FirstOrDefault(a => a.path == path).asset;
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>Every asset of the type under the folder, in the order they were registered.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance) =>
            Host.assets.Where(a => a.path.StartsWith(path + "/") && systemTypeInstance.IsInstanceOfType(a.asset)).Select(a => a.asset).ToArray();
    }

    /// <summary>Int values only, kept in memory; Save writes them to a file so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "playerprefs.txt");
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        internal static void Reload() => values = null;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
    public enum ShadowResolution { Low, Medium, High, VeryHigh }
    public enum ShadowQuality { Disable, HardOnly, All }
    public enum CursorMode { Auto, ForceSoftware }
    public enum Space { World, Self }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class Screen
    {
        public static readonly Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            new Resolution { width = 2560, height = 1440, refreshRate = 60 },
        };
        public static Resolution currentResolution = resolutions[1];
        public static int width = 1920, height = 1080;
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;

        /// <summary>
        /// Only the three fields change and preferredRefreshRate is ignored, while Unity switches
        /// the display mode.
        /// </summary>
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }
    }

    public static class QualitySettings
    {
        public static int antiAliasing, vSyncCount;
        public static ShadowResolution shadowResolution;
        public static ShadowQuality shadows;
    }

    public static class Cursor
    {
        public static Texture2D texture;
        /// <summary>
        /// The hotspot and cursor mode are dropped and only the texture is kept, for "show" to
        /// print; Unity uses both.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;

        /// <summary>Progress rises to 0.9 over a few frames and waits there until allowSceneActivation.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { scene = sceneName };
            Host.operations.Add(operation);
            return operation;
        }

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
