/*
 * Drives the main menu with keys, clicks and right-drags, and checks the items under holder, the
 * selection, the shown values and the settings they apply. Items lists holder's children, so it
 * shows whichever menu level is open. Selected picks the one item whose title colour has a green
 * channel below 1.
 */
using System.IO;
using System.Linq;
using MidaLin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static Transform Holder => Play.Find("holder").transform;
    static string[] Items() => Holder.Cast<Transform>().Select(t => t.name).ToArray();
    static string Selected() => Items().Single(n => Holder.Find(n).Find("title").GetComponent<Text>().color.g < 1);
    static string Value(string item) => Holder.Find(item).Find("value").GetComponent<Text>().text;
    static bool Chevron(string item, string side) => Holder.Find(item).Find("button/" + side).GetComponent<Image>().enabled;

    [Fact]
    public void KeysAndMouseMoveSelectOpenAndGoBack()
    {
        Play.Boot();
        Play.Run("wait 0.1");
        Assert.Equal(new[] { "Start", "Options", "Exit" }, Items());
        Assert.Equal("Start", Selected());
        Assert.False(Play.Find("components").transform.Find("title").gameObject.activeSelf);
        // At the top, key w prints nothing; key down plays the select sound once and moves to
        // Options.
        Assert.Empty(Play.Printed("key w"));
        Assert.Equal(new[] { "sound: UI/Sounds/select (volume 1, pitch 1)" }, Play.Printed("key down"));
        Assert.Equal("Options", Selected());

        Play.Run("key enter");
        Assert.Equal(new[] { "Video", "Audio" }, Items());
        Assert.Equal("Options", Play.Find("components").transform.Find("title").GetComponent<Text>().text);
        Assert.True(Play.Shown("back"));
        Assert.False(Play.Shown("choose"));
        Play.Run("key s", "key escape");
        Assert.Equal("Options", Selected());

        // The mouse: hovering moves the selection, so going back returns to the item clicked.
        Play.Run("key w", "click Options", "key space");
        Assert.Equal("Resolution", Selected());
        Assert.True(Play.Shown("choose"));
        Play.Run("rightdrag 0 0", "rightdrag 0 0");
        Assert.Equal("Options", Selected());
    }

    [Fact]
    public void StartOpensLevelSelectThroughTheLoadingOverlay()
    {
        Play.Boot();
        // After 1 s the overlay is under interface at 100% and the menu scene is still active; by
        // 4 s LevelSelect has loaded.
        Play.Run("key space", "wait 1");
        Assert.Equal("interface", Play.Find("Loading(Clone)").transform.parent.name);
        Assert.Equal("100%", Play.Text("percentage"));
        Assert.Equal("BelroraMenu", Host.activeScene);
        Play.Run("wait 3");
        Assert.Equal("LevelSelect", Host.activeScene);
        Assert.False(Play.Shown("Loading(Clone)"));
    }

    [Fact]
    public void ExitQuits()
    {
        Play.Boot();
        Play.Run("key s", "key s", "key return");
        Assert.True(Host.quit);
    }

    [Fact]
    public void VideoShowsStepsAndAppliesTheSettings()
    {
        Play.Boot();
        Play.Run("key s", "key space", "key space");
        Assert.Equal(new[] { "Resolution", "Display", "Anti-aliasing", "Shadow quality", "VSync", "Apply" }, Items());
        Assert.Equal(new[] { "1920 × 1080 (60Hz)", "Borderless", "2x", "High", "On" },
            new[] { "Resolution", "Display", "Anti-aliasing", "Shadow quality", "VSync" }.Select(Value));
        Assert.False(Chevron("Display", "left"));
        Assert.True(Chevron("Display", "right"));

        // Resolution starts at index 1, and key d with key right moves it only one step, to index
        // 2, the last, whose right chevron is disabled.
        Play.Run("key d", "key right");
        Assert.Equal("2560 × 1440 (60Hz)", Value("Resolution"));
        Assert.False(Chevron("Resolution", "right"));
        // Display moves from Borderless to ExclusiveFullScreen, VSync goes to 0 and shadows go
        // from High to Medium; Apply returns to the Options list.
        Play.Run("click Display right", "click VSync left", "click Shadow quality left", "click Apply");

        Assert.Equal(new[] { "Video", "Audio" }, Items());
        Assert.Equal((2560, 1440, FullScreenMode.ExclusiveFullScreen), (Screen.width, Screen.height, Screen.fullScreenMode));
        Assert.Equal((0, ShadowResolution.Medium, 2), (QualitySettings.vSyncCount, QualitySettings.shadowResolution, QualitySettings.antiAliasing));
        Assert.Equal(2, Options.Get("Video/Resolution"));
    }

    [Fact]
    public void AudioTurnsTheMusicOffAndOnWhenLeft()
    {
        Play.Boot();
        Play.Run("key s", "key space", "key s", "key space");
        Assert.Equal("On", Value("Music"));
        // The music value is stored as 1 and the AudioSource turns off only on leaving with
        // escape.
        Play.Run("key d", "key escape");
        Assert.Equal(1, Options.Get("Audio/Music"));
        Assert.False(Play.Find("Music").GetComponent<AudioSource>().enabled);

        Play.Run("key s", "key space");
        Assert.Equal("Off", Value("Music"));
        Play.Run("key a", "key escape");
        Assert.True(Play.Find("Music").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void OptionsStoreDefaultsAndApplyStoredSettingsAfterARestart()
    {
        Play.Boot();
        // A fresh boot writes its defaults to the prefs file and applies resolution 1, display 0,
        // antialiasing 2 and vSync 1.
        Assert.Contains("Video/Shadows=3", File.ReadAllLines(PlayerPrefs.path));
        Assert.Equal((1, 0, 2, 1), (Options.Get("Video/Resolution"), Options.Get("Video/Display"), QualitySettings.antiAliasing, QualitySettings.vSyncCount));

        Options.Set("Video/Resolution", 0);
        Options.Set("Video/Display", 2);
        Options.Set("Video/Shadows", 0);
        // Stored indices 0, 2 and 0 come back after the restart as width 1280, Windowed and
        // disabled shadows.
        Play.Restart();
        Assert.Equal((1280, FullScreenMode.Windowed, ShadowQuality.Disable), (Screen.width, Screen.fullScreenMode, QualitySettings.shadows));

        // A stored resolution the screen no longer offers gives way to the current one.
        Options.Set("Video/Resolution", 9);
        Play.Restart();
        Assert.Equal((1920, 1), (Screen.width, Options.Get("Video/Resolution")));
    }

    [Fact]
    public void AHorizontalNodeIsLaidOutInARow()
    {
        Play.Boot();
        // A horizontal Video node gives holder a HorizontalLayoutGroup with spacing 10, and the
        // holder's top offset stays 0 after two downs.
        Play.Find("MainMenu").transform.Find("Menu/Options/Video").GetComponent<MenuElement>().orientation = Orientation.Horizontal;
        Play.Run("key s", "key space", "key space");
        Assert.Equal(10, Play.Find("holder").GetComponent<HorizontalLayoutGroup>().spacing);
        Assert.Null(Play.Find("holder").GetComponent<VerticalLayoutGroup>());
        Play.Run("key s", "key s", "wait 1");
        Assert.Equal(0, Play.Find("holder").GetComponent<RectTransform>().offsetMax.y);
    }

    [Fact]
    public void AnItemHiddenAtStartCanBeEnabled()
    {
        Play.Boot();
        System.Action build = Host.scenes["BelroraMenu"];
        // The scene builder is wrapped so that Exit starts inactive; Enable brings it back once
        // entering Options and escaping rebuilds the root list.
        Host.scenes["BelroraMenu"] = () => { build(); Play.Find("Exit").SetActive(false); };
        Host.LoadScene("BelroraMenu");
        Play.Run("wait 0.1");
        Assert.Equal(new[] { "Start", "Options" }, Items());
        Play.Find("MainMenu").GetComponent<Menu>().Enable("Menu/Exit");
        Play.Run("key s", "key space", "key escape");
        Assert.Equal(new[] { "Start", "Options", "Exit" }, Items());
    }
}
