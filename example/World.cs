// The engine's part: the assets the code loads and the three scenes it names, laid out as plainly as the
// code's lookups allow. Art and sounds are blank placeholders named after their paths.
using System;
using System.Collections.Generic;
using MidaLin;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds everything through Host: assets by Resources path with AddAsset, and scenes as builder
/// methods in Host.scenes. Boot must run first, because the scene builders fetch the toggle prefab
/// and sound clips with Resources.Load.
/// </summary>
public static class World
{
    /// <summary>
    /// Each path becomes a blank AudioClip named after the full path, so a played sound prints that
    /// path.
    /// </summary>
    static readonly string[] sounds =
    {
        "UI/Sounds/select", "UI/Sounds/confirm", "UI/Sounds/return", "UI/Sounds/toggle", "Audio/pop", "Audio/balloon",
        "Audio/christmasExplosion", "Audio/punch", "Audio/spring", "Audio/open1", "Audio/impact", "Audio/impact2",
        "Audio/victory3", "Audio/defeat5", "Audio/music", "Audio/train",
    };
    /// <summary>
    /// Every puzzle gets one body for each of these names, with the tag set to the same name,
    /// placed by its index.
    /// </summary>
    static readonly string[] gifts = { "Block", "Balloon", "Bomb", "Punch", "Openable", "Bounce", "Shrink" };

    /// <summary>Registers the assets and the scenes, then loads the first scene.</summary>
    public static void Boot()
    {
        // Sounds are registered under their own path, which is also their name.
        foreach (string path in sounds) Host.AddAsset(path, new AudioClip { name = path });
        // Each pool folder holds one 64x64 texture named after the pool, for example
        // Textures/ballPool/ball.
        foreach (string pool in new[] { "ball", "balloon", "bomb", "punch", "bounce", "shrink", "plain" })
            Host.AddAsset("Textures/" + pool + "Pool/" + pool, new Texture2D(64, 64) { name = pool });

        // Effects are registered as Prefabs/Effects/Poof, Explosion and MagicExplosion, and the
        // same objects are handed to every block below.
        GameObject poof = Effect("Poof"), explosion = Effect("Explosion"), magic = Effect("MagicExplosion");
        // Only the magic explosion turns, by 90 degrees about y.
        magic.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 90, 0);
        Loading();
        DefaultButton();
        ToggleButton();
        // The three gift prefabs are built once and shared by all 168 blocks.
        GameObject balloonGift = BalloonGift(), punchGift = PunchGift(), openedGift = OpenedGift(poof);
        // Builds 24 puzzles, Puzzles/Puzzle 1 to Puzzles/Puzzle 24, one for each door in
        // LevelSelectScene.
        for (int i = 1; i <= 24; i++)
        {
            GameObject puzzle = Asset("Puzzles/Puzzle " + i);
            puzzle.tag = "Level";
            // Every level gets the same scoreToBeat of 3.
            puzzle.AddComponent<Level>().scoreToBeat = 3;
            for (int g = 0; g < gifts.Length; g++)
            {
                // x = g * 1.5 - 4.5 spaces the seven gifts 1.5 apart from -4.5 to 4.5, half a unit
                // up: Block sits at -4.5, Bounce at 3 and Shrink at 4.5.
                GameObject gift = Body(gifts[g], puzzle.transform, new Vector3(g * 1.5f - 4.5f, 0.5f, 0));
                gift.tag = gifts[g];
                gift.AddComponent<Renderer>();
                Block block = gift.AddComponent<Block>();
                block.poofEffect = poof;
                block.explosionEffect = explosion;
                block.magicExplosionEffect = magic;
                block.openedGift = openedGift;
                block.balloonGift = balloonGift;
                block.punchGift = punchGift;
            }
            // The objective sits above the centre of the row, at y 1.5.
            GameObject objective = Body("Objective", puzzle.transform, new Vector3(0, 1.5f, 0));
            ParticleSystem sleep = Make("sleep", objective.transform).AddComponent<ParticleSystem>();
            // The sleep particles loop, so they keep playing after the default one-second duration
            // until stopped.
            sleep.loop = true;
            objective.AddComponent<Objective>().sleepParticle = sleep.gameObject;
            // The floor has a Collider but no Rigidbody, so "move" can't give it a velocity.
            GameObject floor = Make("Floor", puzzle.transform);
            floor.tag = "Floor";
            floor.AddComponent<Collider>();
        }

        // The keys are the scene names the game loads, and each builder runs when its scene is
        // loaded.
        Host.scenes["BelroraMenu"] = MenuScene;
        Host.scenes["LevelSelect"] = LevelSelectScene;
        Host.scenes["Main"] = MainScene;
        // The menu loads last, after every asset and scene is registered, because its builder
        // loads the music clip and the toggle prefab.
        Host.LoadScene("BelroraMenu");
    }

    /// <summary>
    /// worldPositionStays is false, so a localPosition set later is relative to the parent. A null
    /// parent leaves the object as a root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>
    /// The object takes the last path segment as its name (Prefabs/Effects/Poof gives Poof) and is
    /// registered under the full path.
    /// </summary>
    static GameObject Asset(string path)
    {
        GameObject g = Make(path.Substring(path.LastIndexOf('/') + 1));
        Host.AddAsset(path, g);
        return g;
    }

    /// <summary>
    /// The default 200x30 size is the width that Commands.Click uses to place left, middle and
    /// right clicks.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float width = 200, float height = 30)
    {
        GameObject g = Make(name, parent);
        g.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return g;
    }

    /// <summary>
    /// Text and TextMeshProUGUI labels show the given text, or the object's name when it is null;
    /// passing "" gives an empty label. An Image ignores the text. The active state is set last.
    /// </summary>
    static T Label<T>(string name, Transform parent, string text = null, bool active = true) where T : Graphic
    {
        T label = Ui(name, parent).AddComponent<T>();
        if (label is Text t) t.text = text ?? name;
        if (label is TextMeshProUGUI tmp) tmp.text = text ?? name;
        label.gameObject.SetActive(active);
        return label;
    }

    /// <summary>
    /// The listener is added before the object is deactivated, so buttons that start hidden still
    /// work once shown.
    /// </summary>
    static Button Button(string name, Transform parent, Action onClick, bool active = true)
    {
        GameObject g = Ui(name, parent);
        Button button = g.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        g.SetActive(active);
        return button;
    }

    /// <summary>
    /// Gives the object both a Rigidbody and a Collider, so Find prefers it and "move" can set its
    /// velocity.
    /// </summary>
    static GameObject Body(string name, Transform parent, Vector3 position)
    {
        GameObject g = Make(name, parent);
        g.transform.localPosition = position;
        g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// Each effect has a ParticleSystem and a CFX_AutoDestructShuriken.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject effect = Asset("Prefabs/Effects/" + name);
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<CFX_AutoDestructShuriken>();
        return effect;
    }

    /// <summary>
    /// The root and its content each get their own CanvasGroup. The progress bar is an Image, and
    /// the percentage label starts empty.
    /// </summary>
    static void Loading()
    {
        GameObject root = Asset("Prefabs/Loading");
        root.AddComponent<RectTransform>();
        root.AddComponent<CanvasGroup>();
        Loading loading = root.AddComponent<Loading>();
        loading.content = Ui("content", root.transform).AddComponent<CanvasGroup>();
        loading.progress = Ui("progress", loading.content.transform).AddComponent<Image>();
        loading.percentage = Label<TextMeshProUGUI>("percentage", loading.content.transform, "");
    }

    /// <summary>
    /// Adds two Skin components to the same object. Normal keeps the default style and stays white,
    /// while Selected turns the colour to (1, 0.8, 0).
    /// </summary>
    static void Skins(GameObject g)
    {
        Skin normal = g.AddComponent<Skin>(), selected = g.AddComponent<Skin>();
        normal.color = Color.white;
        selected.style = Skin.Style.Selected;
        selected.color = new Color(1, 0.8f, 0);
    }

    /// <summary>
    /// The default button's title label carries both skins.
    /// </summary>
    static void DefaultButton()
    {
        GameObject button = Asset("Prefabs/Buttons/Default");
        button.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 30);
        Skins(Label<Text>("title", button.transform).gameObject);
    }

    /// <summary>
    /// The toggle has a skinned title, a value label, and left and right Images under a child named
    /// "button".
    /// </summary>
    static void ToggleButton()
    {
        GameObject toggle = Asset("Prefabs/Buttons/Toggle");
        toggle.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 30);
        Skins(Label<Text>("title", toggle.transform).gameObject);
        Label<Text>("value", toggle.transform);
        GameObject chevrons = Make("button", toggle.transform);
        Label<Image>("left", chevrons.transform);
        Label<Image>("right", chevrons.transform);
    }

    /// <summary>
    /// A gift body plus a "string" child with a LineRenderer and a Balloon, which sits 2 units
    /// above the string and is placed 1.5 across.
    /// </summary>
    static GameObject BalloonGift()
    {
        GameObject root = Asset("Prefabs/Gifts/BalloonGift");
        GameObject gift = Make("gift", root.transform);
        gift.AddComponent<Renderer>();
        GameObject line = Make("string", root.transform);
        line.AddComponent<LineRenderer>();
        Balloon balloon = line.AddComponent<Balloon>();
        balloon.xDistance = 1.5f;
        balloon.gift = gift;
        balloon.balloon = Make("balloon", line.transform);
        balloon.balloon.transform.localPosition = new Vector3(0, 2, 0);
        balloon.balloon.AddComponent<Renderer>();
        return root;
    }

    /// <summary>
    /// A box between left and right punchers, each with a punch distance of 1.
    /// </summary>
    static GameObject PunchGift()
    {
        GameObject root = Asset("Prefabs/Gifts/PunchGift");
        Make("box", root.transform).AddComponent<Renderer>();
        GameObject left = Make("left", root.transform), right = Make("right", root.transform);
        left.AddComponent<Renderer>();
        left.AddComponent<PunchLeft>().punchDistance = 1;
        right.AddComponent<Renderer>();
        right.AddComponent<PunchRight>().punchDistance = 1;
        return root;
    }

    /// <summary>
    /// The root and its lid both get the poof effect, through DestroyAfterDelay and Breakable.
    /// </summary>
    static GameObject OpenedGift(GameObject poof)
    {
        GameObject root = Asset("Prefabs/Gifts/OpenedGift");
        root.AddComponent<DestroyAfterDelay>().poofEffect = poof;
        Make("box", root.transform).AddComponent<Renderer>();
        GameObject lid = Make("lid", root.transform);
        lid.AddComponent<Renderer>();
        lid.AddComponent<Breakable>().poofEffect = poof;
        return root;
    }

    /// <summary>
    /// Each scene gets its own EventSystem and a 1920x1080 root UI object.
    /// </summary>
    static GameObject Interface()
    {
        Make("EventSystem").AddComponent<EventSystem>();
        return Ui("interface", null, 1920, 1080);
    }

    static void MenuScene()
    {
        GameObject music = Make("Music");
        music.AddComponent<Music>();
        // This Load finds the clip only because Boot registered the sounds earlier.
        music.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/music");
        Make("Options").AddComponent<MidaLin.Options>();

        // The menu UI is 220 wide, and the holder below is moved right by half that width.
        GameObject main = Ui("MainMenu", Interface().transform, 220, 400);
        Menu menu = main.AddComponent<Menu>();
        main.AddComponent<MenuActions>();
        main.AddComponent<MenuControls>();
        main.AddComponent<AudioSource>();
        Ui("holder", main.transform, 220, 400).transform.localPosition = new Vector3(110, 0, 0);
        GameObject components = Make("components", main.transform);
        Ui("selector", components.transform).AddComponent<Image>();
        Label<Text>("title", components.transform);
        GameObject prompts = Make("prompts", main.transform);
        Label<Text>("back", prompts.transform, "Esc: back");
        Label<Text>("choose", prompts.transform, "A/D: choose");

        // The menu tree is built from nested Items: Menu holds Start, Options and Exit, Options
        // holds Video, and Video holds the toggles and Apply.
        menu.menu = Item("Menu", main.transform).transform;
        Item("Start", menu.menu);
        GameObject video = Item("Video", Item("Options", menu.menu).transform);
        // Resolution gets no fixed options; a Resolutions component is added next to its toggle.
        Toggle("Resolution", video).gameObject.AddComponent<Resolutions>();
        Toggle("Display", video, "Borderless", "Fullscreen", "Windowed");
        Toggle("Anti-aliasing", video, "Off", "1x", "2x", "3x", "4x");
        Toggle("Shadow quality", video, "Off", "Low", "Medium", "High");
        Toggle("VSync", video, "Off", "On");
        Item("Apply", video.transform);
        Item("Exit", menu.menu);
    }

    static GameObject Item(string name, Transform parent)
    {
        GameObject item = Make(name, parent);
        item.AddComponent<MenuElement>();
        return item;
    }

    /// <summary>
    /// Each toggle's MenuElement takes the registered Toggle prefab as its template, and its
    /// options come in the order given.
    /// </summary>
    static MenuToggle Toggle(string name, GameObject parent, params string[] options)
    {
        GameObject item = Item(name, parent.transform);
        item.GetComponent<MenuElement>().template = Resources.Load<GameObject>("Prefabs/Buttons/Toggle");
        MenuToggle toggle = item.AddComponent<MenuToggle>();
        toggle.options = new List<string>(options);
        return toggle;
    }

    /// <summary>
    /// Builds 24 doors, each with an empty and an open image, plus Back, Reset and Unlock All, all
    /// on one UI root.
    /// </summary>
    static void LevelSelectScene()
    {
        Transform ui = Interface().transform;
        LevelSelector selector = Make("LevelSelector").AddComponent<LevelSelector>();
        selector.doors = new Button[24];
        selector.emptyDoors = new GameObject[24];
        selector.openDoors = new GameObject[24];
        for (int i = 0; i < 24; i++)
        {
            // A for loop has a single i, so a lambda capturing it would see 24 after the loop and
            // every door would call GameScene(24). The copy gives each door its own index.
            int level = i;
            selector.doors[i] = Button("Door " + (i + 1), ui, () => selector.GameScene(level));
            // Empty doors start hidden and open doors start shown.
            selector.emptyDoors[i] = Label<Image>("Empty Door " + (i + 1), ui, active: false).gameObject;
            selector.openDoors[i] = Label<Image>("Open Door " + (i + 1), ui).gameObject;
        }
        Button("Back", ui, selector.LoadMenu);
        Button("Reset", ui, selector.ResetPlayerPrefs);
        Button("Unlock All", ui, selector.UnlockAll);
    }

    static void MainScene()
    {
        Transform ui = Interface().transform;
        GameObject manager = Make("Game Manager");
        manager.AddComponent<AudioSource>();
        GameManager game = manager.AddComponent<GameManager>();
        game.levelText = Label<TextMeshProUGUI>("Level Text", ui);
        game.scoreText = Label<TextMeshProUGUI>("Score Text", ui, "");
        // The win, game-over and tutorial elements start inactive.
        game.winTimerText = Label<TextMeshProUGUI>("Win Timer Text", ui, "Hold still...", false);
        game.winGameText = Label<TextMeshProUGUI>("Win Text", ui, "You win!", false);
        game.gameOverText = Label<TextMeshProUGUI>("Game Over Text", ui, "Game over", false);
        game.tutorial = Label<Image>("Tutorial", ui, active: false);
        // Restart, Retry and Next Level start hidden; Previous Level, Level Select and Menu start
        // shown.
        game.restartButton = Button("Restart", ui, game.RestartGame, false);
        game.retryButton = Button("Retry", ui, game.CurrentLevel, false);
        game.nextLevelButton = Button("Next Level", ui, game.NextLevel, false);
        Button("Previous Level", ui, game.PreviousLevel);
        LevelSelector selector = Make("Level Selector").AddComponent<LevelSelector>();
        // This selector has no doors, and emptyDoors and openDoors share one empty array. It is
        // only used for its navigation methods.
        selector.doors = new Button[0];
        selector.emptyDoors = selector.openDoors = new GameObject[0];
        Button("Level Select", ui, selector.LevelSelect);
        Button("Menu", ui, selector.LoadMenu);

        // The rig stands at (0, 2, -10). Its camera is tilted 25 degrees down and tagged
        // MainCamera, which Camera.main looks up.
        GameObject rig = Make("Camera Rig");
        rig.transform.position = new Vector3(0, 2, -10);
        rig.AddComponent<RotateCamera>();
        GameObject camera = Make("Main Camera", rig.transform);
        camera.tag = "MainCamera";
        camera.transform.localRotation = Quaternion.Euler(25, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraTilt>();
        camera.AddComponent<EZCameraShake.CameraShaker>();

        MouseManager mouse = Make("Mouse Manager").AddComponent<MouseManager>();
        // Cursor textures are named so that "show" can tell which cursor is set.
        mouse.defaultCursor = new Texture2D(32, 32) { name = "default" };
        mouse.target = new Texture2D(32, 32) { name = "target" };
        mouse.gift = new Texture2D(32, 32) { name = "gift" };
        mouse.interactable = new Texture2D(32, 32) { name = "interactable" };

        GameObject train = Make("Train");
        train.tag = "Interactable";
        train.AddComponent<Collider>();
        train.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/train");
        ParticleSystem smoke = Make("smoke", train.transform).AddComponent<ParticleSystem>();
        // Smoke doesn't play on its own and lasts 2 seconds once played.
        smoke.playOnAwake = false;
        smoke.duration = 2;
        train.AddComponent<Train>().trainParticle = smoke;

        // Like the train, the tree is tagged Interactable and has a Collider.
        GameObject tree = Make("Tree");
        tree.tag = "Interactable";
        tree.AddComponent<Collider>();
        tree.AddComponent<Renderer>();
        tree.AddComponent<RandomTexture>();
    }
}
