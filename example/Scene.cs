/*
 * Builds the whole scene in code under one root named Scene, wires every reference that
 * GUIManager, the managers and the racing prefabs need, and activates it last. The helpers nest:
 * Child makes and parents an object, Hidden and Add build on Child, and Label and Dot build on Add
 * and Child, so each piece of the hierarchy is one call. Everything is attached while the root is
 * inactive, and Unity delays Awake until activation. Moving the final SetActive(true) earlier
 * would wake components before their fields are assigned. Prefabs sit under a hidden holder, so
 * only their clones are active and drawn by TextScreen.
 */
using System.Collections.Generic;
using System.Reflection;
using Framework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console's scene as the editor holds it: the camera, the canvas with GUIManager, the managers
/// and the racing prefabs, drawn with dots named "Dot". Art is a blank placeholder. The scene is
/// built inactive and then activated, so Awake runs on wired objects, as at a scene load.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        Engine.Reset();
        GameObject scene = new GameObject("Scene");
        // The root is made inactive before any child exists, so every object added below is
        // inactive in the hierarchy until the final activation.
        scene.SetActive(false);
        // A phone screen narrower than the canvas.
        Camera camera = Add<Camera>("Main Camera", scene);
        // An orthographic view is 2 × orthographicSize tall, so 20 units tall and 20 × 0.5 = 10
        // wide, the size of the 10 by 20 brick screen.
        camera.aspect = 0.5f;
        camera.orthographicSize = 10f;
        // Prefabs stay out of the scene; their clones are live.
        GameObject prefabs = Hidden("Prefabs", scene);

        GameObject canvas = Child("Canvas", scene);
        // 1080 / 1920 = 0.5625, wider than the camera's 0.5.
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080f, 1920f);
        GUIManager gui = canvas.AddComponent<GUIManager>();
        // The shell starts on the logo; TextScreen prints this value after "shell".
        gui.menuStatus = MenuStatus.ShowingLogo;
        // The menus start inactive, so TextScreen's menu list reads " none" until one is opened.
        gui.notificationMenu = Hidden("NotificationMenu", canvas);
        gui.feedbackMenu = Hidden("FeedbackMenu", canvas);
        gui.finishMenu = Hidden("FinishMenu", canvas);
        gui.exitMenu = Hidden("ExitMenu", canvas);
        gui.settingMenu = Hidden("SettingMenu", canvas);
        gui.blankBtn = Hidden("BlankButton", canvas);
        gui.exitBtnLabel = Label("ExitButtonLabel", "EXIT\nGAME", canvas);
        gui.currentScore = Label("CurrentScore", "0", canvas);
        gui.highScore = Label("HighScore", "0", canvas);
        gui.levelLabel = Label("LevelLabel", "Level", canvas);
        gui.level = Label("Level", "1", canvas);
        gui.speedLabel = Label("SpeedLabel", "Speed", canvas);
        gui.speed = Label("Speed", "1", canvas);
        gui.statusGameLabel = Label("StatusGameLabel", "", canvas);
        gui.statusGameValue = Label("StatusGameValue", "", canvas);
        gui.pauseImage = Add<Image>("PauseImage", canvas);
        // Dividing by 255 gives an alpha of 70 / 255 ≈ 0.27, which TextScreen reports as "dimmed"
        // because only an alpha of exactly 1 counts as lit.
        gui.pauseImage.color = new Color(255f, 255f, 255f, 70f) / 255;
        gui.pauseNotification = Label("PauseNotification", "PAUSE", canvas);
        gui.pauseNotification.color = new Color(0f, 0f, 0f, 70f) / 255;
        // The blinker is added disabled, so PAUSE does not blink until some code enables it;
        // TextScreen prints " blinking" from this flag.
        gui.pauseNotification.gameObject.AddComponent<TextOnOff>().enabled = false;
        gui.audioImage = Add<Image>("AudioImage", canvas);
        gui.boyAnimator = Add<Animator>("Boy", canvas);
        // These labels share names with the canvas's score labels but are separate objects under
        // the finish menu; TextScreen prints them only while that menu is active.
        gui.currentScoreFinishMenu = Label("CurrentScore", "", gui.finishMenu);
        gui.highScoreFinishMenu = Label("HighScore", "", gui.finishMenu);
        // A checkered grid keeps cells where x + y is even: 100 of the 200 dots.
        gui.gridWinPrefab = Grid("GridWin", prefabs, true);
        gui.playerHealth = Hidden("PlayerHealth", canvas);
        for (int i = 0; i < 4; i++)
        {
            // Four lives. TextScreen prints one character per child, so this reads "oooo" once the
            // health bar is shown.
            Child("Life", gui.playerHealth);
        }

        gui.casingImage = new GameObject("Casing", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        gui.casingImage.transform.SetParent(canvas.transform, false);
        gui.listNormalButtonControl = new List<Image>();
        gui.listPressedButtonControl = new List<Button>();
        // Each control button carries both its Image and its Button on one object; TextScreen
        // reads only entry 0, the Up button.
        foreach (string name in new[] { "Up", "Down", "Left", "Right", "Rotate" })
        {
            Image button = Add<Image>(name + "Button", canvas);
            gui.listNormalButtonControl.Add(button);
            gui.listPressedButtonControl.Add(button.gameObject.AddComponent<Button>());
        }
        gui.listNormalButtonSetting = new List<Image>();
        gui.listTextButton = new List<Text>();
        foreach (string name in new[] { "StartPause", "Sound", "Setting", "Exit" })
        {
            Image button = Add<Image>(name + "Button", canvas);
            gui.listNormalButtonSetting.Add(button);
            // Each setting button gets a child label with its own name; TextScreen reports the
            // colour of entry 0 only.
            gui.listTextButton.Add(Label("Label", name, button.gameObject));
        }
        gui.titleGame = Label("Title", "BRICK GAME", canvas);
        gui.navigationImage = Add<Image>("Navigation", canvas);
        // Every public field of type Sprite gets an empty sprite named after the field, so a
        // sprite's name on screen tells which field was assigned to it.
        foreach (FieldInfo field in typeof(GUIManager).GetFields())
        {
            if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(gui, new Sprite { name = field.Name });
            }
        }
        gui.vibrateStatus = Label("VibrateStatus", "Vibration\nOFF", canvas);
        gui.vibrationImage = Add<Image>("VibrationImage", canvas);
        // The alpha is 120 / 255, so this icon also starts "dimmed".
        gui.vibrationImage.color = new Color(255f, 255f, 255f, 120f) / 255;

        GameObject managers = Child("Managers", scene);
        managers.AddComponent<GameManager>();
        AudioManager audio = managers.AddComponent<AudioManager>();
        audio.effectSource = Add<AudioSource>("EffectSource", managers);
        audio.highSpeedSource = Add<AudioSource>("HighSpeedSource", managers);
        // Each AudioClip field gets a clip named after the field without "Clip", for example
        // gameStartClip becomes "gameStart".
        foreach (FieldInfo field in typeof(AudioManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(audio, new AudioClip { name = field.Name.Replace("Clip", "") });
            }
        }
        IntroductionMenu intro = managers.AddComponent<IntroductionMenu>();
        // A full 200-dot grid placed in the scene rather than with the prefabs. It is made
        // inactive at once, and FunctionLibrary.CallAfterShowGridEnd waits for it to be inactive
        // again.
        intro.gridMino = Grid("GridMino", scene, false).transform;
        intro.gridMino.gameObject.SetActive(false);
        intro.listIntroGames = new List<GameObject>();
        // Cast from 1 to 17, the names run PlayTetris to PlayRacingThree, for example
        // "IntroPlayTetris". This matches IntroductionMenu, which maps index i to SelectGameStatus
        // i + 1.
        for (int i = 1; i <= 17; i++)
        {
            intro.listIntroGames.Add(Hidden("Intro" + (PlayGameStatus)i, canvas));
        }
        managers.AddComponent<EasyVibro>();
        // The version the store reports.
        managers.AddComponent<VersionManager>().versionCodeOnStore = 2;
        managers.AddComponent<AdvertisingManager>();
        managers.AddComponent<ServicesManager>();

        GameObject separator = Child("Separator", prefabs);
        // A separator is three dots in one column, rows 0 to 2.
        Dot(separator, 0, 0);
        Dot(separator, 0, 1);
        Dot(separator, 0, 2);
        GameObject explosion = Child("Explosion", prefabs);
        // An explosion is six dots: columns -1 and 1, each on rows -2, 0 and 1.
        foreach (int x in new[] { -1, 1 })
        {
            foreach (int y in new[] { -2, 0, 1 })
            {
                Dot(explosion, x, y);
            }
        }

        RacingManager racing = managers.AddComponent<RacingManager>();
        racing.racerPlayerPrefab = Car("RacerPlayer", prefabs);
        // Only the player's car gets a controller; the enemy prefab has no component.
        racing.racerPlayerPrefab.AddComponent<RacerController>();
        racing.racerEnemyPrefab = Car("RacerEnemy", prefabs);
        racing.separatorPrefab = separator;
        racing.destroyRacerEffectPrefab = explosion;

        RacingTwoManager racingTwo = managers.AddComponent<RacingTwoManager>();
        racingTwo.racerPlayerPrefab = Car("RacerTwo", prefabs);
        racingTwo.racerPlayerPrefab.AddComponent<RacerTwoController>();

        RacingThreeManager racingThree = managers.AddComponent<RacingThreeManager>();
        racingThree.racerPlayerPrefab = Car("RacerThree", prefabs);
        racingThree.racerPlayerPrefab.AddComponent<RacerThreeController>();
        // A car is three dots wide around its lane, so lanes 1, 4 and 7 cover columns 0–2, 3–5 and
        // 6–8. The obstacles below use the same lane numbers.
        racingThree.leftPosRacer = 1;
        racingThree.centerPosRacer = 4;
        racingThree.rightPosRacer = 7;
        racingThree.separatorPrefab = separator;
        racingThree.destroyRacerEffectPrefab = explosion;
        // One car at first; two cars grow more frequent with the level.
        CountInLevel[] oneCar = { CountInLevel.Three, CountInLevel.Three, CountInLevel.Three, CountInLevel.Two, CountInLevel.Two, CountInLevel.Two, CountInLevel.Two, CountInLevel.One, CountInLevel.One, CountInLevel.One };
        // Both arrays have ten entries. At index 0 a one-car obstacle counts Three and a two-car
        // one Zero; by index 9 they count One and Two.
        CountInLevel[] twoCars = { CountInLevel.Zero, CountInLevel.Zero, CountInLevel.One, CountInLevel.One, CountInLevel.One, CountInLevel.Two, CountInLevel.Two, CountInLevel.Two, CountInLevel.Two, CountInLevel.Two };
        racingThree.firstObstaclePrefab = Obstacle("FirstObstacle", prefabs, oneCar, 1);
        racingThree.listBaseObstaclePrefab = new List<GameObject>
        {
            Obstacle("ObstacleLeft", prefabs, oneCar, 1),
            Obstacle("ObstacleCenter", prefabs, oneCar, 4),
            Obstacle("ObstacleRight", prefabs, oneCar, 7),
            Obstacle("ObstacleLeftCenter", prefabs, twoCars, 1, 4),
            Obstacle("ObstacleCenterRight", prefabs, twoCars, 4, 7),
            Obstacle("ObstacleLeftRight", prefabs, twoCars, 1, 7)
        };

        // Activation now runs Awake on every component added above.
        scene.SetActive(true);
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // With worldPositionStays false, the child keeps its default local position, rotation and
        // scale relative to the parent.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject hidden = Child(name, parent);
        // Only this object is switched off; its descendants stay activeSelf but are inactive in
        // the hierarchy until it is shown.
        hidden.SetActive(false);
        return hidden;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    static Text Label(string name, string text, GameObject parent)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Transform Dot(GameObject parent, int x, int y)
    {
        Transform dot = Child("Dot", parent).transform;
        // The position is local, so the cell TextScreen lights also depends on every parent's
        // position.
        dot.localPosition = new Vector3(x, y);
        return dot;
    }

    /// <summary>
    /// The screen's 10 by 20 dots, every other one when checkered.
    /// </summary>
    static GameObject Grid(string name, GameObject parent, bool checkered)
    {
        GameObject grid = Child(name, parent);
        for (int x = 0; x < 10; x++)
        {
            for (int y = 0; y < 20; y++)
            {
                // Unchecked, all 10 × 20 = 200 cells get a dot.
                if (!checkered || (x + y) % 2 == 0)
                {
                    Dot(grid, x, y);
                }
            }
        }
        return grid;
    }

    /// <summary>
    /// A car on column x, its nose up and its wheels two rows below its middle. Returns the lowest
    /// dot of its middle column.
    /// </summary>
    static Transform CarDots(GameObject parent, int x)
    {
        // For x = 0 the dots are (0,1), (-1,0), (0,0), (1,0), (-1,-2), (1,-2) and the returned
        // (0,-1): seven dots, three wide and four tall.
        Dot(parent, x, 1);
        Dot(parent, x - 1, 0);
        Dot(parent, x, 0);
        Dot(parent, x + 1, 0);
        Dot(parent, x - 1, -2);
        Dot(parent, x + 1, -2);
        return Dot(parent, x, -1);
    }

    static GameObject Car(string name, GameObject parent)
    {
        GameObject car = Child(name, parent);
        // The car is built around local column 0, so a clone placed at (4, 2), as RacingTwoManager
        // does, covers columns 3–5 and rows 0–3.
        CarDots(car, 0);
        return car;
    }

    /// <summary>
    /// A car in each of the given lanes; the lowest middle dots are the ones that collide.
    /// </summary>
    static GameObject Obstacle(string name, GameObject parent, CountInLevel[] countInLevel, params int[] lanes)
    {
        GameObject obstacle = Child(name, parent);
        EnemyRacingThree enemy = obstacle.AddComponent<EnemyRacingThree>();
        enemy.countInLevel = countInLevel;
        enemy.lastDots = new List<Transform>();
        foreach (int lane in lanes)
        {
            // lastDots holds one entry per lane, in the order the lanes are given.
            enemy.lastDots.Add(CarDots(obstacle, lane));
        }
        return obstacle;
    }
}
