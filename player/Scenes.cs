// Does the Unity player's part for the scenes: builds each scene's objects, components, references
// and button wiring as its scene file would hold them for the scripts in Game. Art and sound
// are blank placeholders with names. UI places are screen pixels (1080 x 1920).
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each entry maps a scene name to the method that builds it, and MainMenu is the name
    /// Player.Launch starts with.
    /// </summary>
    public static void Register()
    {
        PlayerLoop.scenes["MainMenu"] = MainMenuScene;
        PlayerLoop.scenes["Profile"] = ProfileScene;
        PlayerLoop.scenes["HighScore"] = HighScoreScene;
        PlayerLoop.scenes["Race"] = RaceScene;
    }

    static void MainMenuScene()
    {
        var audioMaster = Thing<AudioMaster>("AudioMaster");
        // The mixer is the shared AudioMixer.Master, whose MasterVol value decides whether an
        // AudioSource prints itself muted.
        audioMaster.masterMixer = AudioMixer.Master;
        // GameMusic hangs under AudioMaster. The AudioSource whose volume is set to 0.3 is looked
        // up, not added, so it must already be on that object.
        var music = Thing<GameMusic>("GameMusic", audioMaster.transform);
        music.menuMusic = Sound("MenuMusic");
        music.raceMusic = Sound("RaceMusic");
        music.GetComponent<AudioSource>().volume = 0.3f;

        // With no parent and the default arguments, a UI object is a root covering the whole 1080
        // x 1920 screen, centred at (540, 960); the screens and windows below are made the same
        // way.
        Transform canvas = UI<RectTransform>("Canvas", null);
        var background = UI<MainMenuBG>("MainMenuBG", canvas);
        background.cloudSprites = new[] { Art("Cloud1"), Art("Cloud2"), Art("Cloud3") };
        // Clouds 1 to 3 sit at x 0 and y 1550, 1700 and 1850 (1400 + 150 i), 300 x 150 each, with
        // an Image beside their MainMenuCloud.
        for (int i = 1; i <= 3; i++) UI<MainMenuCloud>("Cloud" + i, background.transform, 0, 1400 + 150 * i, 300, 150).gameObject.AddComponent<Image>();

        var menu = UI<MainMenu>("MainMenu", canvas);
        Transform screen = UI<RectTransform>("MenuScreen", canvas);
        menu.mainMenuScreen = screen.gameObject;
        menu.usernameText = Label("Username", screen, 540, 1700);
        menu.versionText = Label("Version", screen, 540, 100);
        menu.profileButton = Tap("Profile", screen, 540, 1200);
        menu.highscoreButton = Tap("HighScore", screen, 540, 1000);
        menu.raceButton = Tap("Race", screen, 540, 800);
        Tap("GalrerelWebpage", screen, 200, 450, menu.OpenGalrerelWebpage);
        Tap("MainframeWebpage", screen, 880, 450, menu.OpenMainframeWebpage);
        Tap("GalrerelFacebook", screen, 200, 300, menu.OpenGalrerelFacebook);
        Tap("MainframeFacebook", screen, 880, 300, menu.OpenMainframeFacebook);
        Tap("GalrerelInstagram", screen, 540, 300, menu.OpenGalrerelInstagram);
        // NameBox starts at 0 x 0 while its NameBoxText child is 300 x 40 at the same point; its
        // width limits and padding are set next.
        var box = UI<BeSameSizeAsChild>("NameBox", screen, 540, 1550, 0, 0);
        box.child = UI<RectTransform>("NameBoxText", box.transform, 540, 1550, 300, 40);
        (box.minWidth, box.maxWidth, box.padding) = (100, 250, new Vector2(20, 10));

        var notice = UI<PrivacyNotice>("PrivacyNotice", canvas);
        notice.noticeText = Label("NoticeText", notice.transform, 540, 1200, "Privacy notice");
        Tap("Close", notice.transform, 540, 600, notice.ExitWindow);
        // The notice is built, then hidden. Only the Info button's listener shows it again, and
        // Close runs ExitWindow.
        notice.gameObject.SetActive(false);
        menu.infoButton = Tap("Info", screen, 1000, 1850, () => notice.gameObject.SetActive(true));

        Transform login = UI<RectTransform>("LoginScreen", canvas);
        menu.loginScreen = login.gameObject;
        menu.inputField = UI<InputField>("NameInput", login, 540, 1000, 600, 100);
        menu.submitButton = Tap("Submit", login, 540, 800);
        login.gameObject.SetActive(false);

        // Mute is a Tap button with its Image at the top left, with MuteButton added on top.
        // MuteIcon is its 80 x 80 child at the same point.
        var mute = Tap("Mute", canvas, 80, 1850).gameObject.AddComponent<MuteButton>();
        mute.muteIcon = UI<Image>("MuteIcon", mute.transform, 80, 1850, 80, 80).gameObject;
        // The SFX object is given these five buttons only: the webpage, social and Mute buttons
        // are not in its list.
        Sfx(canvas, menu.profileButton, menu.highscoreButton, menu.raceButton, menu.infoButton, menu.submitButton);
        Thing<CharacterMotion>("Character").gameObject.AddComponent<Animator>();
    }

    static void ProfileScene()
    {
        Transform canvas = UI<RectTransform>("Canvas", null);
        var profile = UI<Profile>("Profile", canvas);
        profile.usernameText = Label("Username", canvas, 540, 1500);
        profile.numberOfRaces = Label("NumberOfRaces", canvas, 540, 1300);
        profile.bestTimeText = Label("BestTime", canvas, 540, 1100);
        profile.exitButton = Tap("Exit", canvas, 540, 300);
        Sfx(canvas, profile.exitButton);
    }

    static void HighScoreScene()
    {
        Transform canvas = UI<RectTransform>("Canvas", null);
        var highScore = UI<HighScore>("HighScore", canvas);
        highScore.content = UI<RectTransform>("Content", canvas);
        // Entry is built as a root, 1000 x 100, and handed to PlayerLoop.Prefab. Its Text and
        // Avatar children are then added under the returned object's transform.
        highScore.entryPrefab = PlayerLoop.Prefab(UI<UserDetails>("Entry", null, 540, 960, 1000, 100).gameObject);
        Label("Text", highScore.entryPrefab.transform, 540, 960);
        UI<Image>("Avatar", highScore.entryPrefab.transform, 100, 960, 80, 80);
        Sfx(canvas, Tap("MainMenu", canvas, 540, 200, highScore.MainMenu));
    }

    static void RaceScene()
    {
        Transform canvas = UI<RectTransform>("Canvas", null);
        // The player boat is at y 0 and the three AI boats at 3, 6 and 9, so the boats are 3
        // apart.
        var rower = Boat<Rower>("Rower", 0);
        // The Player tag lets GameObject.FindGameObjectWithTag("Player") find this boat while it
        // is active.
        rower.gameObject.tag = "Player";
        rower.gameObject.AddComponent<RowerAutoRow>();
        RowerAI gold = Boat<RowerAI>("RowerAI_Gold", 3), silver = Boat<RowerAI>("RowerAI_Silver", 6),
            bronze = Boat<RowerAI>("RowerAI_Bronze", 9);

        var manager = Thing<RaceEventManager>("RaceEventManager");
        manager.gameObject.AddComponent<AudioSource>();
        (manager.boostClip, manager.buildUpClip) = (Sound("Boost"), Sound("BuildUp"));
        // The pads are 400 x 400 and get no listener here.
        manager.frontPad = Tap("FrontPad", canvas, 270, 300, null, 400, 400);
        manager.backPad = Tap("BackPad", canvas, 810, 300, null, 400, 400);
        manager.strengthGauge = UI<Slider>("StrengthGauge", canvas, 540, 650, 800, 60);
        manager.strengthGauge.handleRect = UI<RectTransform>("Handle", manager.strengthGauge.transform, 540, 650, 60, 60);
        manager.strengthGauge.handleRect.gameObject.AddComponent<Image>();
        // BoosterFill is a child of BoosterBar with the same place and size: 800 x 50 at (540,
        // 800).
        manager.boosterFill = UI<Image>("BoosterFill", UI<RectTransform>("BoosterBar", canvas, 540, 800, 800, 50), 540, 800, 800, 50);
        manager.feedbacktext_front = Label("FeedbackFront", canvas, 270, 580);
        manager.feedbacktext_back = Label("FeedbackBack", canvas, 810, 580);
        manager.distanceTraveledText = Label("Distance", canvas, 540, 1850);
        manager.clock = Label("Clock", canvas, 540, 1780);
        Transform end = UI<RectTransform>("EndOfRaceWindow", canvas);
        manager.endOfRaceWindow = manager.raceEndScreen = end.gameObject;
        manager.finishText = Label("FinishText", end, 540, 1200);
        manager.restartButton = Tap("Restart", end, 340, 800);
        manager.homeButton = Tap("Home", end, 740, 800);

        var starter = Thing<StarterEvent>("StarterEvent");
        starter.gameObject.AddComponent<AudioSource>();
        starter.countdownClip = Sound("Countdown");
        starter.startText = Label("StartText", canvas, 540, 1200);
        starter.goldTime = Label("GoldTime", canvas, 200, 1700);
        starter.silverTime = Label("SilverTime", canvas, 540, 1700);
        starter.bronzeTime = Label("BronzeTime", canvas, 880, 1700);
        (starter.goldAI, starter.silverAI, starter.bronzeAI, starter.rower) = (gold, silver, bronze, rower);
        manager.starterEvent = starter;
        Thing<StarterGuy>("StarterGuy").gameObject.AddComponent<Animator>();

        var camera = Thing<RaceCamera>("RaceCamera");
        camera.gameObject.AddComponent<Animator>();
        camera.target = rower.transform;
        // Water follows the rower at speed 1; Hills does not follow it and moves at 0.5.
        Background("Water", true);
        Background("Hills", false);

        // The changer is given the pads' Image components, which Tap added, and four named
        // placeholder sprites.
        var changer = Thing<ButtonSpriteChanger>("ButtonSpriteChanger");
        (changer.leftButton, changer.rightButton) = (manager.frontPad.GetComponent<Image>(), manager.backPad.GetComponent<Image>());
        (changer.greenArrowSprite, changer.redArrowSprite) = (Art("GreenArrow"), Art("RedArrow"));
        (changer.boosterGreen, changer.boosterWhite) = (Art("BoosterGreen"), Art("BoosterWhite"));

        for (int i = 1; i <= 3; i++)
        {
            // Each drop starts at y 2100, above the 1920-pixel screen, is 120 x 120, and has a
            // Button, an AudioSource and an Image child.
            var drop = UI<ItemDrop>("Drop" + i, canvas, 540, 2100, 120, 120);
            drop.gameObject.AddComponent<Button>();
            drop.gameObject.AddComponent<AudioSource>();
            UI<Image>("Image", drop.transform, 540, 2100, 120, 120);
            (drop.yellow, drop.red, drop.pop, drop.wrong) = (Art("YellowDrop"), Art("RedDrop"), Sound("Pop"), Sound("Wrong"));
        }

        var pause = Thing<PauseMenu>("PauseMenu");
        Transform window = UI<RectTransform>("PauseWindow", canvas);
        pause.pauseMenuWindow = window.gameObject;
        // Two buttons are named Restart, one in EndOfRaceWindow and one in PauseWindow.
        // Player.Find prefers an active one, so "click Restart" hits whichever window is shown.
        Sfx(canvas, manager.restartButton, manager.homeButton, Tap("Pause", canvas, 1000, 1850, pause.PauseGame),
            Tap("Resume", window, 540, 1100, pause.ResumeGame), Tap("MainMenu", window, 540, 900, pause.MainMenu),
            Tap("Restart", window, 540, 700, pause.RestartLevel));
        Thing<EventSystem>("EventSystem");
    }

    /// <summary>A boat with its FrontOfBoat child and its name tag.</summary>
    static T Boat<T>(string name, float y) where T : Rower
    {
        // A boat is a plain object, not UI, at (0, y, 0). FrontOfBoat is a child with a zero
        // localPosition, so it starts at the boat's position.
        var boat = new GameObject(name);
        boat.transform.position = new Vector3(0, y, 0);
        new GameObject("FrontOfBoat").transform.parent = boat.transform;
        T rower = boat.AddComponent<T>();
        // Only RowerAI boats get a name label: RowerAI_Gold at y 3 gives GoldName at (0, 4). The
        // player's Rower gets none.
        if (rower is RowerAI ai) ai.usernameText = Label(name.Replace("RowerAI_", "") + "Name", boat.transform, 0, y + 1);
        return rower;
    }

    static void Background(string name, bool followRower)
    {
        var sprite = Thing<SpriteRenderer>(name);
        // Backgrounds get a 1024 x 1024 placeholder texture, larger than Art's default of 100.
        sprite.sprite = Art(name, 1024);
        var background = sprite.gameObject.AddComponent<ScrollableBackground>();
        (background.speed, background.followRower) = (followRower ? 1f : 0.5f, followRower);
    }

    static void Sfx(Transform parent, params Button[] buttons)
    {
        // Each call makes its own SFX object under the given parent, with the ButtonClick clip.
        // The buttons are appended to its existing buttonsInScene list.
        var sfx = Thing<SFX>("SFX", parent);
        sfx.buttonClick = Sound("ButtonClick");
        sfx.buttonsInScene.AddRange(buttons);
    }

    static T Thing<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    static T UI<T>(string name, Transform parent, float x = 540, float y = 960, float width = 1080, float height = 1920) where T : Component
    {
        // Asking for RectTransform makes it the object's transform in place of a plain Transform,
        // so the cast holds.
        var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rect.parent = parent;
        // The parent goes in before the position, so the position setter subtracts the parent's
        // position: Username at (540, 1700) under MenuScreen at (540, 960) is stored as
        // localPosition (0, 740). Set the other way round, the object would move when parented.
        rect.position = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        // When T is RectTransform, the transform made above is returned and no second one is
        // added; any other T is added.
        return rect.GetComponent<T>() ?? rect.gameObject.AddComponent<T>();
    }

    static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        Text label = UI<Text>(name, parent, x, y, 600, 80);
        label.text = text;
        return label;
    }

    static Button Tap(string name, Transform parent, float x, float y, UnityAction onClick = null, float width = 300, float height = 120)
    {
        Button button = UI<Button>(name, parent, x, y, width, height);
        // Every Tap button gets an Image beside it, and the race pads' Images are later handed to
        // ButtonSpriteChanger.
        button.gameObject.AddComponent<Image>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Placeholder art is a named sprite on a blank square texture, 100 pixels a side unless given.
    /// </summary>
    static Sprite Art(string name, int size = 100) => new Sprite { name = name, texture = new Texture2D(size, size) };

    static AudioClip Sound(string name) => new AudioClip { name = name };
}
