/*
 * Drives the front panel of a multi-game brick console: it paints one of ten skins, routes button
 * presses through a small state machine (logo, game selection, playing) and opens and closes
 * overlay menus. menuStatus and selectGameStatus here, read together with
 * GameManager.playGameStatus, decide what each press does: from the logo, any panel button first
 * moves to SelectingGame, and start or enter then launches the selected game and clears both
 * fields. Pausing sets Time.timeScale to 0 and brightens the pause indicator. Settings, level,
 * speed, skin and high scores live in the static SaveManager, which is loaded in Awake and saved
 * on application pause, quit and notification skip. Coroutines animate the end-of-game grid sweep,
 * the blinking level and speed labels, and the finish sequence, which waits for the sweep and then
 * alternates between an interstitial ad and the finish menu.
 */
using Framework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from Singleton&lt;GUIManager&gt;, the same base through which this class reaches the
/// other managers as Singleton&lt;T&gt;.Instance.
/// </summary>
public class GUIManager : Singleton<GUIManager>
{
    /// <summary>
    /// Overlay panels shown by the Show and Press methods; whichever one was opened last is held in
    /// currentMenu so Escape and BackSelectGameMenu can close it.
    /// </summary>
    public GameObject notificationMenu;
    public GameObject feedbackMenu;
    public GameObject finishMenu;
    /// <summary>
    /// Switched on together with every overlay menu, and switched off again only in
    /// BackSelectGameMenu and RePlay.
    /// </summary>
    public GameObject blankBtn;
    public GameObject exitMenu;
    /// <summary>
    /// Set to EXIT\nMENU once a game is launched and to EXIT\nGAME after returning to selection,
    /// matching what PressExitBtn does in each state.
    /// </summary>
    public Text exitBtnLabel;
    public GameObject settingMenu;
    public Text currentScore;
    public Text highScore;
    public Text levelLabel;
    public Text level;
    public Text speedLabel;
    public Text speed;
    /// <summary>
    /// Label and value pair written only through UpdateStatusGame.
    /// </summary>
    public Text statusGameLabel;
    public Text statusGameValue;
    /// <summary>
    /// Its alpha shows the pause state: 255/255 = 1 while paused and 70/255, about 0.27, while
    /// running.
    /// </summary>
    public Image pauseImage;
    /// <summary>
    /// Its TextOnOff component is enabled only while the game is paused.
    /// </summary>
    public Text pauseNotification;
    public Image audioImage;
    /// <summary>
    /// Driven through the "action" bool parameter by BoyAction.
    /// </summary>
    public Animator boyAnimator;
    public Text currentScoreFinishMenu;
    public Text highScoreFinishMenu;
    /// <summary>
    /// Checked first by every panel button handler: ShowingLogo, then SelectingGame, then None once
    /// a game is running.
    /// </summary>
    public MenuStatus menuStatus;
    /// <summary>
    /// The game the selection screen points at; read when launching and when choosing which high
    /// score to show, and cleared to None right after a launch.
    /// </summary>
    public SelectGameStatus selectGameStatus;
    public GameObject gridWinPrefab;
    /// <summary>
    /// Parent whose first four children are the health pips drawn by UpdatePlayerHealth.
    /// </summary>
    public GameObject playerHealth;

    [Header("Multi Theme")]
    public Image casingImage;
    /// <summary>
    /// Themed elements repainted by each ChangeTo method; an empty list simply leaves its loop with
    /// nothing to do.
    /// </summary>
    public List<Image> listNormalButtonControl;
    /// <summary>
    /// Only the pressed sprite of these buttons changes with the skin; their normal sprite is held
    /// by the images in listNormalButtonControl.
    /// </summary>
    public List<Button> listPressedButtonControl;
    public List<Image> listNormalButtonSetting;
    public List<Text> listTextButton;
    public Text titleGame;
    public Image navigationImage;

    [Header("Yellow")]
    public Sprite Casing_Yellow;
    public Sprite ControlBtnNormalBlue_Yellow;
    public Sprite ControlBtnPressedBlue_Yellow;
    public Sprite SettingBtnNormalGreen_Yellow;
    [Header("Pink")]
    public Sprite Casing_Pink;
    public Sprite ControlBtnNormalYellow_Pink;
    public Sprite ControlBtnPressedYellow_Pink;
    public Sprite SettingBtnNormalGreen_Pink;
    [Header("Black")]
    public Sprite Casing_Black;
    public Sprite ControlBtnNormalYellow_Black;
    public Sprite ControlBtnPressedYellow_Black;
    public Sprite SettingBtnNormalGreen_Black;
    [Header("Blue")]
    public Sprite Casing_Blue;
    public Sprite ControlBtnNormalYellow_Blue;
    public Sprite ControlBtnPressedYellow_Blue;
    public Sprite SettingBtnNormalGreen_Blue;
    [Header("Green")]
    public Sprite Casing_Green;
    public Sprite ControlBtnNormalYellow_Green;
    public Sprite ControlBtnPressedYellow_Green;
    public Sprite SettingBtnNormalBlue_Green;
    [Header("Red")]
    public Sprite Casing_Red;
    public Sprite ControlBtnNormalYellow_Red;
    public Sprite ControlBtnPressedYellow_Red;
    public Sprite SettingBtnNormalYellow_Red;
    [Header("Purple")]
    public Sprite Casing_Purple;
    public Sprite ControlBtnNormalYellow_Purple;
    public Sprite ControlBtnPressedYellow_Purple;
    public Sprite SettingBtnNormalYellow_Purple;
    [Header("Orange")]
    public Sprite Casing_Orange;
    public Sprite ControlBtnNormalYellow_Orange;
    public Sprite ControlBtnPressedYellow_Orange;
    public Sprite SettingBtnNormalYellow_Orange;
    [Header("Blue2")]
    public Sprite Casing_Blue2;
    public Sprite ControlBtnNormalYellow_Blue2;
    public Sprite ControlBtnPressedYellow_Blue2;
    public Sprite SettingBtnNormalYellow_Blue2;
    [Header("Green2")]
    public Sprite Casing_Green2;
    public Sprite ControlBtnNormalYellow_Green2;
    public Sprite ControlBtnPressedYellow_Green2;
    public Sprite SettingBtnNormalYellow_Green2;

    [Header("Vibration")]
    public Text vibrateStatus;
    public Image vibrationImage;

    /// <summary>
    /// Last overlay opened; Awake seeds it with exitMenu so Update can read activeSelf from the
    /// first frame.
    /// </summary>
    private GameObject currentMenu;

    /// <summary>
    /// Total delay of the grid sweep, split into 40 equal waits in ShowGridEndProcess.
    /// </summary>
    public float timeShowingGridEnd = 0.5f;
    /// <summary>
    /// Seconds each instance spawned by ShowGridWin lives before it is destroyed.
    /// </summary>
    public float timeShowingGridWin = 3.5f;

    [Header("Facebook Info")]
    public string FacebookAppId = "YOUR_FACEBOOK_PAGE_ID";
    public string FacebookPageName = "examplebrickpage";

    /// <summary>
    /// Flipped after every finish sequence; while true the next finish shows an interstitial
    /// instead of the finish menu, and because it starts true the first finish of a session goes to
    /// the ad.
    /// </summary>
    private bool showAdsRate = true;

    protected GUIManager()
    {
    }

    /// <summary>
    /// Saves the skin number, then repaints; the numbers run 1 for Yellow through 10 for Green2 and
    /// must match the mapping in Awake. The number reaches storage only when SaveManager.SaveFile
    /// runs.
    /// </summary>
    public void SelectYellowSkin()
    {
        SaveManager.skin = 1;
        ChangeToYellowSkin();
    }

    /// <summary>
    /// Repaints every themed element: title and navigation tint, button text colour, casing sprite,
    /// then control and setting button sprites. It leaves SaveManager alone, so Awake can call it
    /// to restore a saved skin without rewriting the value.
    /// </summary>
    void ChangeToYellowSkin()
    {
        titleGame.color = Color.black;
        navigationImage.color = Color.black;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.black;
        }

        casingImage.sprite = Casing_Yellow;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalBlue_Yellow;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            // A new SpriteState has all of its sprites unset, so assigning it replaces the
            // button's whole sprite state with one that holds only the pressed sprite.
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedBlue_Yellow;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalGreen_Yellow;
        }
    }

    /// <summary>
    /// Stores skin number 2 before applying the pink theme.
    /// </summary>
    public void SelectPinkSkin()
    {
        SaveManager.skin = 2;
        ChangeToPinkSkin();
    }

    /// <summary>
    /// Same steps as the yellow theme with the pink sprite group; the title gets a fixed colour
    /// instead of black.
    /// </summary>
    void ChangeToPinkSkin()
    {
        // Dividing a Color by 255 turns 0–255 channel values into Unity's 0–1 range, e.g. 165/255
        // is about 0.65 in the blue channel and 255/255 = 1 alpha.
        titleGame.color = new Color(42, 67, 165, 255) / 255;
        navigationImage.color = Color.black;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.black;
        }

        casingImage.sprite = Casing_Pink;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Pink;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Pink;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalGreen_Pink;
        }
    }

    /// <summary>
    /// Stores skin number 3 before applying the black theme.
    /// </summary>
    public void SelectBlackSkin()
    {
        SaveManager.skin = 3;
        ChangeToBlackSkin();
    }

    /// <summary>
    /// Uses the same title colour as pink but switches navigation and button text to white.
    /// </summary>
    void ChangeToBlackSkin()
    {
        titleGame.color = new Color(42, 67, 165, 255) / 255;
        navigationImage.color = Color.white;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.white;
        }

        casingImage.sprite = Casing_Black;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Black;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Black;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalGreen_Black;
        }
    }

    /// <summary>
    /// Stores skin number 4; Awake also falls back to this theme's painter for any saved number
    /// outside 1–10.
    /// </summary>
    public void SelectBlueSkin()
    {
        SaveManager.skin = 4;
        ChangeToBlueSkin();
    }

    /// <summary>
    /// Black text and the Blue sprite group; it is also the default theme when no valid skin number
    /// has been saved.
    /// </summary>
    void ChangeToBlueSkin()
    {
        titleGame.color = Color.black;
        navigationImage.color = Color.black;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.black;
        }

        casingImage.sprite = Casing_Blue;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Blue;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Blue;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalGreen_Blue;
        }
    }

    /// <summary>
    /// Stores skin number 5 before applying the green theme.
    /// </summary>
    public void SelectGreenSkin()
    {
        SaveManager.skin = 5;
        ChangeToGreenSkin();
    }

    /// <summary>
    /// Black text; the setting buttons use the SettingBtnNormalBlue_Green sprite of this group.
    /// </summary>
    void ChangeToGreenSkin()
    {
        titleGame.color = Color.black;
        navigationImage.color = Color.black;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.black;
        }

        casingImage.sprite = Casing_Green;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Green;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Green;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalBlue_Green;
        }
    }

    /// <summary>
    /// Stores skin number 6 before applying the red theme.
    /// </summary>
    public void SelectRedSkin()
    {
        SaveManager.skin = 6;
        ChangeToRedSkin();
    }

    /// <summary>
    /// This and the next three themes, like Blue2 and Green2, paint the title, navigation and
    /// button text white.
    /// </summary>
    void ChangeToRedSkin()
    {
        titleGame.color = Color.white;
        navigationImage.color = Color.white;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.white;
        }

        casingImage.sprite = Casing_Red;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Red;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Red;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalYellow_Red;
        }
    }

    /// <summary>
    /// Stores skin number 7 before applying the purple theme.
    /// </summary>
    public void SelectPurpleSkin()
    {
        SaveManager.skin = 7;
        ChangeToPurpleSkin();
    }

    void ChangeToPurpleSkin()
    {
        titleGame.color = Color.white;
        navigationImage.color = Color.white;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.white;
        }

        casingImage.sprite = Casing_Purple;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Purple;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Purple;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalYellow_Purple;
        }
    }

    /// <summary>
    /// Stores skin number 8 before applying the orange theme.
    /// </summary>
    public void SelectOrangeSkin()
    {
        SaveManager.skin = 8;
        ChangeToOrangeSkin();
    }

    void ChangeToOrangeSkin()
    {
        titleGame.color = Color.white;
        navigationImage.color = Color.white;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.white;
        }

        casingImage.sprite = Casing_Orange;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Orange;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Orange;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalYellow_Orange;
        }
    }

    /// <summary>
    /// Stores skin number 9 before applying the Blue2 theme.
    /// </summary>
    public void SelectBlue2Skin()
    {
        SaveManager.skin = 9;
        ChangeToBlue2Skin();
    }

    void ChangeToBlue2Skin()
    {
        titleGame.color = Color.white;
        navigationImage.color = Color.white;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.white;
        }

        casingImage.sprite = Casing_Blue2;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Blue2;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Blue2;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalYellow_Blue2;
        }
    }

    /// <summary>
    /// Stores skin number 10, the highest number Awake maps to a theme.
    /// </summary>
    public void SelectGreen2Skin()
    {
        SaveManager.skin = 10;
        ChangeToGreen2Skin();
    }

    void ChangeToGreen2Skin()
    {
        titleGame.color = Color.white;
        navigationImage.color = Color.white;
        for (int i = 0; i < listTextButton.Count; i++)
        {
            listTextButton[i].color = Color.white;
        }

        casingImage.sprite = Casing_Green2;

        for (int i = 0; i < listNormalButtonControl.Count; i++)
        {
            listNormalButtonControl[i].sprite = ControlBtnNormalYellow_Green2;
        }

        for (int i = 0; i < listPressedButtonControl.Count; i++)
        {
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = ControlBtnPressedYellow_Green2;
            listPressedButtonControl[i].spriteState = spriteState;
        }

        for (int i = 0; i < listNormalButtonSetting.Count; i++)
        {
            listNormalButtonSetting[i].sprite = SettingBtnNormalYellow_Green2;
        }
    }

    /// <summary>
    /// Fits the layout to screens narrower than the canvas reference by enlarging the orthographic
    /// camera and pinning the casing background to the reference height.
    /// </summary>
    void UpdateResolution()
    {
        // Expects a CanvasScaler on this same GameObject.
        CanvasScaler scaler = GetComponent<CanvasScaler>();

        float deviceRatio = Camera.main.aspect;
        float targetRatio = scaler.referenceResolution.x / scaler.referenceResolution.y;

        // Only narrower screens are adjusted; equal or wider aspect ratios keep the camera and
        // scaler exactly as set up in the scene.
        if (deviceRatio < targetRatio)
        {
            // For a reference of 1080 by 1920 (ratio 0.5625) on a 0.45 screen: width 1080 / 0.45 =
            // 2400, and the size becomes orthographicSize * 2400 / 1920, i.e. 1.25 times larger.
            float newTargetWidth = scaler.referenceResolution.x / deviceRatio;
            float newSize = (Camera.main.orthographicSize * newTargetWidth) / scaler.referenceResolution.y;
            Camera.main.orthographicSize = newSize;
            // A value of 0 makes the canvas scale by width alone, so the full reference width
            // stays on screen.
            scaler.matchWidthOrHeight = 0f;

            //Set height background equal to target height
            RectTransform backgoundRect = casingImage.GetComponent<RectTransform>();
            // With the anchors spanning 0 to 1 horizontally, x = 0 makes the width equal the
            // parent's width, while the height is fixed to the reference height and centred on the
            // vertical midpoint.
            backgoundRect.sizeDelta = new Vector2(0f, scaler.referenceResolution.y);
            backgoundRect.anchorMin = new Vector2(0f, 0.5f);
            backgoundRect.anchorMax = new Vector2(1f, 0.5f);
        }
    }

    /// <summary>
    /// Order matters: the layout is fitted first, and the save file is loaded before UpdateGUI and
    /// the skin restore, because both read SaveManager values.
    /// </summary>
    void Awake()
    {
        UpdateResolution();

        // vSyncCount must be 0 for Application.targetFrameRate to take effect on most platforms.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        SaveManager.LoadFile();
        UpdateGUI();
        // Counts launches up to a ceiling of 16: at 15 the count becomes 16, and from 16 on the
        // test fails. LeaveFeedBack sets 16 directly, which also stops the counting.
        if (SaveManager.playCounts <= 15)
        {
            SaveManager.playCounts += 1;
        }

        // Maps the saved number back to its painter; 0 or any value outside 1–10 falls through to
        // the blue theme without changing the saved number.
        if (SaveManager.skin == 1)
        {
            ChangeToYellowSkin();
        }
        else if (SaveManager.skin == 2)
        {
            ChangeToPinkSkin();
        }
        else if (SaveManager.skin == 3)
        {
            ChangeToBlackSkin();
        }
        else if (SaveManager.skin == 4)
        {
            ChangeToBlueSkin();
        }
        else if (SaveManager.skin == 5)
        {
            ChangeToGreenSkin();
        }
        else if (SaveManager.skin == 6)
        {
            ChangeToRedSkin();
        }
        else if (SaveManager.skin == 7)
        {
            ChangeToPurpleSkin();
        }
        else if (SaveManager.skin == 8)
        {
            ChangeToOrangeSkin();
        }
        else if (SaveManager.skin == 9)
        {
            ChangeToBlue2Skin();
        }
        else if (SaveManager.skin == 10)
        {
            ChangeToGreen2Skin();
        }
        else
        {
            ChangeToBlueSkin();
        }

        // Seeds the overlay tracker before any menu has been opened.
        currentMenu = exitMenu;

        // Only the ON state is written here; for 0 the vibration text and image keep their scene
        // values until ChangeVibrationState runs.
        if (SaveManager.vibration == 1)
        {
            vibrateStatus.text = "Vibration\nON";
            vibrationImage.color = new Color(255f, 255f, 255f, 255f) / 255;
        }
    }

    /// <summary>
    /// Sets the animator's "action" flag for two seconds. Each call starts its own coroutine, so
    /// when calls overlap the first coroutine to finish clears the flag.
    /// </summary>
    public void BoyAction()
    {
        StartCoroutine(BoyActionProcess());
    }

    IEnumerator BoyActionProcess()
    {
        boyAnimator.SetBool("action", true);
        // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 this wait does not
        // advance.
        yield return new WaitForSeconds(2f);
        boyAnimator.SetBool("action", false);
    }

    /// <summary>
    /// Unity also raises KeyCode.Escape for the Android back button.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // An open overlay is closed first; only when nothing is showing does Escape act like
            // the exit button.
            if (currentMenu.activeSelf)
            {
                BackSelectGameMenu();
            }
            else
            {
                PressExitBtn();
            }
        }
    }

    /// <summary>
    /// Three-state start button: from the logo it opens game selection, from selection it launches
    /// the chosen game, and during play it toggles pause.
    /// </summary>
    public void PressStartPauseGame()
    {
        // Vibration is requested on every press, before the state is checked.
        Singleton<EasyVibro>.Instance.Vibrate();
        if (menuStatus == MenuStatus.ShowingLogo) //Logo -> Game selecting
        {
            Singleton<AudioManager>.Instance.ClickButton();
            menuStatus = MenuStatus.SelectingGame;
            Singleton<IntroductionMenu>.Instance.ShowFirstGame();
            UpdateGUI();
        }
        else if (menuStatus == MenuStatus.SelectingGame)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            // Dispatches on the selected game; with None no branch matches and nothing is
            // launched, yet the statuses below are still reset.
            if (selectGameStatus == SelectGameStatus.SelectTetris)
            {
                Singleton<GameManager>.Instance.PlayTetris();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTank)
            {
                Singleton<GameManager>.Instance.PlayTank();
            }
            else if (selectGameStatus == SelectGameStatus.SelectRacing)
            {
                Singleton<GameManager>.Instance.PlayRacing();
            }
            else if (selectGameStatus == SelectGameStatus.SelectSnake)
            {
                Singleton<GameManager>.Instance.PlaySnake();
            }
            else if (selectGameStatus == SelectGameStatus.SelectSupplementShooting)
            {
                Singleton<GameManager>.Instance.PlaySupplementShooting();
            }
            else if (selectGameStatus == SelectGameStatus.SelectShootingPlayers)
            {
                Singleton<GameManager>.Instance.PlayShootingPlayers();
            }
            else if (selectGameStatus == SelectGameStatus.SelectBrickBreaker)
            {
                Singleton<GameManager>.Instance.PlayBrickBreaker();
            }
            else if (selectGameStatus == SelectGameStatus.SelectFrog)
            {
                Singleton<GameManager>.Instance.PlayFrog();
            }
            else if (selectGameStatus == SelectGameStatus.SelectMatchThree)
            {
                Singleton<GameManager>.Instance.PlayMatchThree();
            }else if (selectGameStatus == SelectGameStatus.SelectTetrisTwo)
            {
                Singleton<GameManager>.Instance.PlayTetrisTwo();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisThree)
            {
                Singleton<GameManager>.Instance.PlayTetrisThree();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisFour)
            {
                Singleton<GameManager>.Instance.PlayTetrisFour();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisFive)
            {
                Singleton<GameManager>.Instance.PlayTetrisFive();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisSix)
            {
                Singleton<GameManager>.Instance.PlayTetrisSix();
            }
            else if (selectGameStatus == SelectGameStatus.SelectRacingTwo)
            {
                Singleton<GameManager>.Instance.PlayRacingTwo();
            }
            else if (selectGameStatus == SelectGameStatus.SelectPingPong)
            {
                Singleton<GameManager>.Instance.PlayPingPong();
            }
            else if (selectGameStatus == SelectGameStatus.SelectRacingThree)
            {
                Singleton<GameManager>.Instance.PlayRacingThree();
            }
            // Clearing both fields sends the next press of this button to the pause branch instead
            // of launching again.
            menuStatus = MenuStatus.None;
            selectGameStatus = SelectGameStatus.None;
            Singleton<IntroductionMenu>.Instance.HideCurrentGame();
            exitBtnLabel.text = "EXIT\nMENU";
        }
        else if (Singleton<GameManager>.Instance.playGameStatus != PlayGameStatus.None)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            // Only exactly 1 counts as running; any other timeScale value takes the else branch
            // and is reset to 1.
            if (Time.timeScale == 1f)
            {
                Time.timeScale = 0f;
                // Paused look: full alpha (255/255 = 1) on the icon and text, with the TextOnOff
                // component switched on.
                pauseImage.color = new Color(255f, 255f, 255f, 255f) / 255;
                pauseNotification.color = new Color(0f, 0f, 0f, 255f) / 255;
                pauseNotification.GetComponent<TextOnOff>().enabled = true;
            }
            else
            {
                Time.timeScale = 1f;
                // Running look: alpha 70/255, about 0.27, and the TextOnOff component switched
                // off.
                pauseImage.color = new Color(255f, 255f, 255f, 70f) / 255;
                pauseNotification.color = new Color(0f, 0f, 0f, 70f) / 255;
                pauseNotification.GetComponent<TextOnOff>().enabled = false;
            }
        }
    }

    /// <summary>
    /// If a game is running and not yet paused, it is paused with the same visuals as the pause
    /// button, so returning to the app finds it paused. The save runs in every case.
    /// </summary>
    void OnApplicationPause()
    {
        if (Singleton<GameManager>.Instance.playGameStatus != PlayGameStatus.None && Time.timeScale == 1f)
        {
            Time.timeScale = 0f;
            pauseImage.color = new Color(255f, 255f, 255f, 255f) / 255;
            pauseNotification.color = new Color(0f, 0f, 0f, 255f) / 255;
            pauseNotification.GetComponent<TextOnOff>().enabled = true;
        }
        SaveManager.SaveFile();
    }

    /// <summary>
    /// Saves once more on quit, in addition to the save in OnApplicationPause.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveManager.SaveFile();
    }
    

    /// <summary>
    /// Hides the tracked overlay before showing the exit menu, so only one of them stays visible.
    /// </summary>
    void ShowExitMenu()
    {
        if (currentMenu)
        {
            currentMenu.SetActive(false);
        }
        exitMenu.SetActive(true);
        currentMenu = exitMenu;

        blankBtn.SetActive(true);
    }

    /// <summary>
    /// Pauses any running game without testing the current timeScale, then opens settings on top
    /// without deactivating whatever currentMenu held before.
    /// </summary>
    public void PressSettingBtn()
    {
        Singleton<EasyVibro>.Instance.Vibrate();
        if (Singleton<GameManager>.Instance.playGameStatus != PlayGameStatus.None)
        {
            Time.timeScale = 0f;
            pauseImage.color = new Color(255f, 255f, 255f, 255f) / 255;
            pauseNotification.color = new Color(0f, 0f, 0f, 255f) / 255;
            pauseNotification.GetComponent<TextOnOff>().enabled = true;
        }

        Singleton<AudioManager>.Instance.ClickButton();
        settingMenu.SetActive(true);
        currentMenu = settingMenu;

        blankBtn.SetActive(true);
    }

    /// <summary>
    /// Swaps the notification panel for the feedback panel and leaves the pause state as it is.
    /// </summary>
    public void ShowFeedBackMenu()
    {
        notificationMenu.SetActive(false);
        feedbackMenu.SetActive(true);
        currentMenu = feedbackMenu;

        blankBtn.SetActive(true);
    }

    /// <summary>
    /// Ignored while the feedback menu is visible, so a notification cannot replace it.
    /// </summary>
    public void ShowNotificationMenu()
    {
        if (!feedbackMenu.activeSelf)
        {
            if (Singleton<GameManager>.Instance.playGameStatus != PlayGameStatus.None)
            {
                Time.timeScale = 0f;
                pauseImage.color = new Color(255f, 255f, 255f, 255f) / 255;
                pauseNotification.color = new Color(0f, 0f, 0f, 255f) / 255;
                pauseNotification.GetComponent<TextOnOff>().enabled = true;
            }
            notificationMenu.SetActive(true);
            currentMenu = notificationMenu;

            blankBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Records the store's version code as the saved version and writes the file at once, then
    /// closes the overlay through BackSelectGameMenu.
    /// </summary>
    public void SkipNotification()
    {
        SaveManager.versionCode = Singleton<VersionManager>.Instance.versionCodeOnStore;
        SaveManager.SaveFile();
        BackSelectGameMenu();
    }

    public void ExitGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    /// <summary>
    /// AudioManager toggles the sound state; UpdateGUI then redraws the audio icon from
    /// SaveManager.audioEnabled.
    /// </summary>
    public void PressAudioBtn()
    {
        Singleton<EasyVibro>.Instance.Vibrate();
        Singleton<AudioManager>.Instance.ChangeAudioState();
        UpdateGUI();
    }

    /// <summary>
    /// Exit button: it resumes time first, then shows the exit menu outside play, or ends the
    /// running game and returns to selection during play.
    /// </summary>
    public void PressExitBtn()
    {
        Singleton<EasyVibro>.Instance.Vibrate();
        Singleton<AudioManager>.Instance.ClickButton();
        // Lifts any pause before branching, whichever of the branches below then runs.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
            pauseImage.color = new Color(255f, 255f, 255f, 70f) / 255;
            pauseNotification.color = new Color(0f, 0f, 0f, 70f) / 255;
            pauseNotification.GetComponent<TextOnOff>().enabled = false;
        }
        // In the logo or selection state the button asks whether to quit the app.
        if (menuStatus == MenuStatus.ShowingLogo || menuStatus == MenuStatus.SelectingGame)
        {
            ShowExitMenu();
        }
        else if (Singleton<GameManager>.Instance.playGameStatus != PlayGameStatus.None)
        {
            // Ends the current game through its manager: Tetris, TetrisTwo, Three, Four and Six
            // all go to TetrisManager, while TetrisFive has its own manager.
            if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetris)
            {
                Singleton<TetrisManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTank)
            {
                Singleton<TankManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayRacing)
            {
                Singleton<RacingManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlaySnake)
            {
                Singleton<SnakeManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlaySupplementShooting)
            {
                Singleton<SupplementShootingManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayShootingPlayers)
            {
                Singleton<ShootingPlayersManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayBrickBreaker)
            {
                Singleton<BrickBreakerManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayFrog)
            {
                Singleton<FrogManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayMatchThree)
            {
                Singleton<MatchThreeManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisTwo)
            {
                Singleton<TetrisManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisThree)
            {
                Singleton<TetrisManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisFour)
            {
                Singleton<TetrisManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisFive)
            {
                Singleton<TetrisFiveManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisSix)
            {
                Singleton<TetrisManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayRacingTwo)
            {
                Singleton<RacingTwoManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayPingPong)
            {
                Singleton<PingPongManager>.Instance.FinishGame();
            }
            else if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayRacingThree)
            {
                Singleton<RacingThreeManager>.Instance.FinishGame();
            }
            // After the game is finished the overlay is closed and the label is set for the
            // selection state.
            BackSelectGameMenu();
            exitBtnLabel.text = "EXIT\nGAME";
        }
        else
        {
            // Reached when no menu state is set and no game is running.
            ShowExitMenu();
        }
    }

    /// <summary>
    /// Shares the first two branches of PressStartPauseGame but neither vibrates nor pauses, so
    /// pressing it during play does nothing.
    /// </summary>
    public void PressEnter()
    {
        if (menuStatus == MenuStatus.ShowingLogo)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            menuStatus = MenuStatus.SelectingGame;
            Singleton<IntroductionMenu>.Instance.ShowFirstGame();
            UpdateGUI();
        }
        else if (menuStatus == MenuStatus.SelectingGame)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            // The same dispatch as the start button; a None selection launches nothing but still
            // resets the statuses.
            if (selectGameStatus == SelectGameStatus.SelectTetris)
            {
                Singleton<GameManager>.Instance.PlayTetris();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTank)
            {
                Singleton<GameManager>.Instance.PlayTank();
            }
            else if (selectGameStatus == SelectGameStatus.SelectRacing)
            {
                Singleton<GameManager>.Instance.PlayRacing();
            }
            else if (selectGameStatus == SelectGameStatus.SelectSnake)
            {
                Singleton<GameManager>.Instance.PlaySnake();
            }
            else if (selectGameStatus == SelectGameStatus.SelectSupplementShooting)
            {
                Singleton<GameManager>.Instance.PlaySupplementShooting();
            }
            else if (selectGameStatus == SelectGameStatus.SelectShootingPlayers)
            {
                Singleton<GameManager>.Instance.PlayShootingPlayers();
            }
            else if (selectGameStatus == SelectGameStatus.SelectBrickBreaker)
            {
                Singleton<GameManager>.Instance.PlayBrickBreaker();
            }
            else if (selectGameStatus == SelectGameStatus.SelectFrog)
            {
                Singleton<GameManager>.Instance.PlayFrog();
            }
            else if (selectGameStatus == SelectGameStatus.SelectMatchThree)
            {
                Singleton<GameManager>.Instance.PlayMatchThree();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisTwo)
            {
                Singleton<GameManager>.Instance.PlayTetrisTwo();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisThree)
            {
                Singleton<GameManager>.Instance.PlayTetrisThree();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisFour)
            {
                Singleton<GameManager>.Instance.PlayTetrisFour();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisFive)
            {
                Singleton<GameManager>.Instance.PlayTetrisFive();
            }
            else if (selectGameStatus == SelectGameStatus.SelectTetrisSix)
            {
                Singleton<GameManager>.Instance.PlayTetrisSix();
            }
            else if (selectGameStatus == SelectGameStatus.SelectRacingTwo)
            {
                Singleton<GameManager>.Instance.PlayRacingTwo();
            }
            else if (selectGameStatus == SelectGameStatus.SelectPingPong)
            {
                Singleton<GameManager>.Instance.PlayPingPong();
            }
            else if (selectGameStatus == SelectGameStatus.SelectRacingThree)
            {
                Singleton<GameManager>.Instance.PlayRacingThree();
            }
            menuStatus = MenuStatus.None;
            selectGameStatus = SelectGameStatus.None;
            Singleton<IntroductionMenu>.Instance.HideCurrentGame();
            exitBtnLabel.text = "EXIT\nMENU";
        }
    }

    /// <summary>
    /// From the logo the first press only shows the first game; later presses step through the
    /// games and refresh the GUI, so the high score follows the selection.
    /// </summary>
    public void PressNextGameBtn()
    {
        if (menuStatus == MenuStatus.ShowingLogo)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            menuStatus = MenuStatus.SelectingGame;
            Singleton<IntroductionMenu>.Instance.ShowFirstGame();
            UpdateGUI();
        }
        else if (menuStatus == MenuStatus.SelectingGame)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            Singleton<IntroductionMenu>.Instance.ShowNextGame();
            UpdateGUI();
        }
    }

    /// <summary>
    /// Mirrors PressNextGameBtn but steps backwards through IntroductionMenu.
    /// </summary>
    public void PressPrevGameBtn()
    {
        if (menuStatus == MenuStatus.ShowingLogo)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            menuStatus = MenuStatus.SelectingGame;
            Singleton<IntroductionMenu>.Instance.ShowFirstGame();
            UpdateGUI();
        }
        else if (menuStatus == MenuStatus.SelectingGame)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            Singleton<IntroductionMenu>.Instance.ShowPrevGame();
            UpdateGUI();
        }
    }

    /// <summary>
    /// From the logo it opens selection; while selecting it cycles the level 1–10. Outside those
    /// two states, as during play, it does nothing.
    /// </summary>
    public void PressLevelBtn()
    {
        if (menuStatus == MenuStatus.ShowingLogo)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            menuStatus = MenuStatus.SelectingGame;
            Singleton<IntroductionMenu>.Instance.ShowFirstGame();
            UpdateGUI();
        }
        else if (menuStatus == MenuStatus.SelectingGame)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            SaveManager.level += 1;
            // Wraps around at the top: 10 + 1 = 11, which becomes 1.
            if (SaveManager.level > 10)
            {
                SaveManager.level = 1;
            }
            // Applies the new level to the games through SaveManager before the label is redrawn.
            SaveManager.ChangeGamesSetting();
            UpdateGUI();
        }
    }

    /// <summary>
    /// Cycles the speed 1–10 in the same way as the level, e.g. 10 becomes 1; it is ignored during
    /// play.
    /// </summary>
    public void PressSpeedBtn()
    {
        if (menuStatus == MenuStatus.ShowingLogo)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            menuStatus = MenuStatus.SelectingGame;
            Singleton<IntroductionMenu>.Instance.ShowFirstGame();
            UpdateGUI();
        }
        else if (menuStatus == MenuStatus.SelectingGame)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            SaveManager.speed += 1;
            if (SaveManager.speed > 10)
            {
                SaveManager.speed = 1;
            }
            SaveManager.ChangeGamesSetting();
            UpdateGUI();
        }
    }

    /// <summary>
    /// Redraws the high score, level, speed and audio icon from saved values; the current score is
    /// set separately by UpdateScore.
    /// </summary>
    public void UpdateGUI()
    {
        UpdateHighScore();
        UpdateLevel();
        UpdateSpeed();
        UpdateAudio();
    }

    /// <summary>
    /// Picks the high score of the game that is selected or being played; the chain is tested in
    /// order, and when nothing matches the text is left unchanged. For example, with no selection
    /// and PlayFrog running, highScoreFrog is shown.
    /// </summary>
    void UpdateHighScore()
    {
        if (selectGameStatus == SelectGameStatus.SelectTetris || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetris)
        {
            highScore.text = SaveManager.highScoreTetris.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectTank || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTank)
        {
            highScore.text = SaveManager.highScoreTank.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectRacing || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayRacing)
        {
            highScore.text = SaveManager.highScoreRacing.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectSnake || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlaySnake)
        {
            highScore.text = SaveManager.highScoreSnake.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectSupplementShooting || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlaySupplementShooting)
        {
            highScore.text = SaveManager.highScoreSupplementShooting.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectShootingPlayers || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayShootingPlayers)
        {
            highScore.text = SaveManager.highScoreShootingPlayers.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectBrickBreaker || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayBrickBreaker)
        {
            highScore.text = SaveManager.highScoreBrickBreaker.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectFrog || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayFrog)
        {
            highScore.text = SaveManager.highScoreFrog.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectMatchThree || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayMatchThree)
        {
            highScore.text = SaveManager.highScoreMatchThree.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectTetrisTwo || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisTwo)
        {
            highScore.text = SaveManager.highScoreTetrisTwo.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectTetrisThree || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisThree)
        {
            highScore.text = SaveManager.highScoreTetrisThree.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectTetrisFour || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisFour)
        {
            highScore.text = SaveManager.highScoreTetrisFour.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectTetrisFive || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisFive)
        {
            highScore.text = SaveManager.highScoreTetrisFive.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectTetrisSix || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisSix)
        {
            highScore.text = SaveManager.highScoreTetrisSix.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectRacingTwo || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayRacingTwo)
        {
            highScore.text = SaveManager.highScoreRacingTwo.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectPingPong || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayPingPong)
        {
            highScore.text = SaveManager.highScorePingPong.ToString();
        }
        else if (selectGameStatus == SelectGameStatus.SelectRacingThree || Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayRacingThree)
        {
            highScore.text = SaveManager.highScoreRacingThree.ToString();
        }
    }

    void UpdateLevel()
    {
        level.text = SaveManager.level.ToString();
    }

    void UpdateSpeed()
    {
        speed.text = SaveManager.speed.ToString();
    }

    void UpdateAudio()
    {
        // Full alpha when audio is on, otherwise 70/255, about 0.27.
        if (SaveManager.audioEnabled == 1)
        {
            audioImage.color = new Color(255f, 255f, 255f, 255f) / 255;
        }
        else
        {
            audioImage.color = new Color(255f, 255f, 255f, 70f) / 255;
        }
    }

    /// <summary>
    /// Writes only the running score; the high score text is not compared or changed here.
    /// </summary>
    public void UpdateScore(int newScore)
    {
        currentScore.text = newScore.ToString();
    }

    public void ShowGridEnd()
    {
        StartCoroutine(ShowGridEndProcess());
    }

    /// <summary>
    /// Slides gridMino 20 units away and back in 40 one-unit steps, then deactivates it;
    /// ShowFinishMenuProcess waits for that deactivation.
    /// </summary>
    IEnumerator ShowGridEndProcess()
    {
        // TetrisSix starts 20 units above and sweeps down then up; every other game starts 20
        // units below and sweeps up then down.
        if (Singleton<GameManager>.Instance.playGameStatus == PlayGameStatus.PlayTetrisSix)
        {
            Singleton<IntroductionMenu>.Instance.gridMino.gameObject.SetActive(true);
            Singleton<IntroductionMenu>.Instance.gridMino.position = new Vector3(0f, +20f);
            // With the default 0.5 s each wait is 0.5 / 40 = 0.0125 s, but every yield lasts at
            // least one frame, so at 60 fps the 40 steps take about 0.67 s of scaled time.
            WaitForSeconds delay = new WaitForSeconds(timeShowingGridEnd / 40f);
            for (int i = 0; i < 20; i++)
            {
                Singleton<IntroductionMenu>.Instance.gridMino.position += new Vector3(0, -1);
                yield return delay;
            }
            for (int i = 0; i < 20; i++)
            {
                Singleton<IntroductionMenu>.Instance.gridMino.position += new Vector3(0, +1);
                yield return delay;
            }
            // Hiding the grid releases the wait loop in ShowFinishMenuProcess.
            Singleton<IntroductionMenu>.Instance.gridMino.gameObject.SetActive(false);
        }
        else
        {
            Singleton<IntroductionMenu>.Instance.gridMino.gameObject.SetActive(true);
            Singleton<IntroductionMenu>.Instance.gridMino.position = new Vector3(0f, -20f);
            WaitForSeconds delay = new WaitForSeconds(timeShowingGridEnd / 40f);
            for (int i = 0; i < 20; i++)
            {
                Singleton<IntroductionMenu>.Instance.gridMino.position += new Vector3(0, +1);
                yield return delay;
            }
            for (int i = 0; i < 20; i++)
            {
                Singleton<IntroductionMenu>.Instance.gridMino.position += new Vector3(0, -1);
                yield return delay;
            }
            Singleton<IntroductionMenu>.Instance.gridMino.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the game-over sound at once, then runs the finish sequence as a coroutine.
    /// </summary>
    public void ShowFinishMenu()
    {
        Singleton<AudioManager>.Instance.GameOver();
        StartCoroutine(ShowFinishMenuProcess());
    }

    IEnumerator ShowFinishMenuProcess()
    {
        // Copies the scores as they stand at this moment, before the wait below.
        currentScoreFinishMenu.text = currentScore.text;
        highScoreFinishMenu.text = highScore.text;

        // Polls once per frame with yield null, which keeps running while timeScale is 0; if the
        // grid is already inactive the loop is skipped.
        while (Singleton<IntroductionMenu>.Instance.gridMino.gameObject.activeInHierarchy)
        {
            yield return null;
        }

        // Alternates between an interstitial ad and showing the finish menu directly. In the ad
        // branch the menu is not enabled here; EnableFinishMenu is public so it can be called
        // later.
        if (showAdsRate)
        {
            Singleton<AdvertisingManager>.Instance.ShowInterstitial();
        }
        else
        {
            EnableFinishMenu();
            Singleton<GameManager>.Instance.OptimizeMemory();
        }
        // Flipped after either branch: finishes 1, 3, 5 go to the ad branch and 2, 4, 6 to the
        // menu.
        showAdsRate = !showAdsRate;
    }

    /// <summary>
    /// Opens the finish overlay and tracks it, so Escape can close it through BackSelectGameMenu.
    /// </summary>
    public void EnableFinishMenu()
    {
        finishMenu.SetActive(true);
        currentMenu = finishMenu;

        blankBtn.SetActive(true);
    }

    /// <summary>
    /// Closes the tracked overlay and the blank button. When no game is running it also returns to
    /// game selection; during play it only closes the overlay, and the game stays paused until it
    /// is resumed.
    /// </summary>
    public void BackSelectGameMenu()
    {
        if (Singleton<GameManager>.Instance.playGameStatus != PlayGameStatus.None)
        {
            Singleton<AudioManager>.Instance.ClickButton();
            if (currentMenu)
            {
                currentMenu.SetActive(false);
            }

            blankBtn.SetActive(false);
        }
        else
        {
            Singleton<AudioManager>.Instance.ClickButton();
            if (currentMenu)
            {
                currentMenu.SetActive(false);
            }
            blankBtn.SetActive(false);
            menuStatus = MenuStatus.SelectingGame;
            Singleton<IntroductionMenu>.Instance.ShowCurrentGame();
            UpdateGUI();
            exitBtnLabel.text = "EXIT\nGAME";
        }
    }

    /// <summary>
    /// Closes the finish menu, returns to selection and then calls PressStartPauseGame, which in
    /// the SelectingGame state launches whatever selectGameStatus holds at that moment.
    /// </summary>
    public void RePlay()
    {
        finishMenu.SetActive(false);
        blankBtn.SetActive(false);
        menuStatus = MenuStatus.SelectingGame;
        Singleton<IntroductionMenu>.Instance.ShowCurrentGame();
        UpdateGUI();
        PressStartPauseGame();
    }

    public void ShowLeaderBoard()
    {
        // Delegates entirely to ServicesManager.
        Singleton<ServicesManager>.Instance.ShowLeaderBoard();
    }

    /// <summary>
    /// Closes the overlay, sets playCounts to 16 so the launch counter in Awake stops, and opens
    /// the app's store page.
    /// </summary>
    public void LeaveFeedBack()
    {
        BackSelectGameMenu();
        SaveManager.playCounts = 16;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.brickgame");
    }

    /// <summary>
    /// Same store page as LeaveFeedBack, but playCounts is left untouched.
    /// </summary>
    public void GoToUpdate()
    {
        BackSelectGameMenu();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.brickgame");
    }

    /// <summary>
    /// Every call spawns a new grid at the world origin and schedules its destruction after
    /// timeShowingGridWin seconds (3.5 by default), so rapid calls overlap.
    /// </summary>
    public void ShowGridWin()
    {
        GameObject gridWin = Instantiate(gridWinPrefab, new Vector2(0f, 0f), Quaternion.identity);
        Destroy(gridWin, timeShowingGridWin);
    }

    public void UpdateStatusGame(string newStatusLabel, string newStatusValue)
    {
        statusGameLabel.text = newStatusLabel;
        statusGameValue.text = newStatusValue;
    }

    /// <summary>
    /// Shows or hides the whole health bar; UpdatePlayerHealth sets which pips are lit.
    /// </summary>
    public void ChangeStatePlayerHealth(bool state)
    {
        playerHealth.SetActive(state);
    }

    /// <summary>
    /// Hides all four pips and then lights the last newHealth of them, e.g. 3 lights children 1, 2
    /// and 3. A value of 0 or less leaves all of them hidden, and the parent needs at least four
    /// children.
    /// </summary>
    public void UpdatePlayerHealth(int newHealth)
    {
        for (int i = 0; i < 4; i++)
        {
            playerHealth.transform.GetChild(i).gameObject.SetActive(false);
        }
        
        if (newHealth >= 1)
        {
            for (int i = 4-newHealth; i < 4; i++)
            {
                playerHealth.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Blinks the speed label and value: 20 steps of 0.1 s give 2 s of scaled time.
    /// </summary>
    public void UpgradeSpeedNotification()
    {
        StartCoroutine(UpgradeSpeedNotificationProcess());
    }

    /// <summary>
    /// state starts false and flips after each step, so the final step (i = 19) shows them, and the
    /// loop ends with both visible before the label text is restored.
    /// </summary>
    IEnumerator UpgradeSpeedNotificationProcess()
    {
        bool state = false;
        speedLabel.text = "Speed up";
        for (int i = 0; i < 20; i++)
        {
            speedLabel.gameObject.SetActive(state);
            speed.gameObject.SetActive(state);
            yield return new WaitForSeconds(0.1f);
            state = !state;
        }
        speedLabel.text = "Speed";
    }

    /// <summary>
    /// Same two-second blink as the speed notification, applied to the level label and value.
    /// </summary>
    public void UpgradeLevelNotification()
    {
        StartCoroutine(UpgradeLevelNotificationProcess());
    }

    IEnumerator UpgradeLevelNotificationProcess()
    {
        bool state = false;
        levelLabel.text = "Level up";
        for (int i = 0; i < 20; i++)
        {
            levelLabel.gameObject.SetActive(state);
            level.gameObject.SetActive(state);
            yield return new WaitForSeconds(0.1f);
            state = !state;
        }
        levelLabel.text = "Level";
    }

    public void MoreGames()
    {
        // Opens the developer's listing in the store.
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    public void BuyProVersion()
    {
        // Opens the store page of a separate app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.brickgamepro");
    }

    /// <summary>
    /// On Android, tries to open the page in the Facebook app through a VIEW intent and falls back
    /// to opening the page in the browser if anything in the try block throws.
    /// </summary>
    public void Facebook()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // UnityPlayer.currentActivity is the Android activity that hosts the Unity player and must
        // start the intent.
        AndroidJavaObject currentActivity = intentClass.GetStatic<AndroidJavaObject>("currentActivity");

        try
        {
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "fb://page/" + FacebookAppId);
            AndroidJavaClass intentObject = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
            intent.Call<AndroidJavaObject>("setAction", intentObject.GetStatic<string>("ACTION_VIEW"));
            intent.Call<AndroidJavaObject>("setData", uriObject);
            // startActivity throws when no installed app handles the URI, which sends control to
            // the web fallback.
            currentActivity.Call("startActivity", intent);
        }
        catch (System.Exception)
        {
            Application.OpenURL("https://www.facebook.com/" + FacebookPageName);
        }
    }

    /// <summary>
    /// Toggles the saved vibration flag between 0 and 1 and updates the text and icon; it vibrates
    /// only when turning on, as feedback. The off state uses alpha 120/255, about 0.47.
    /// </summary>
    public void ChangeVibrationState()
    {
        if (SaveManager.vibration == 0)
        {
            SaveManager.vibration = 1;
            vibrateStatus.text = "Vibration\nON";
            vibrationImage.color = new Color(255f, 255f, 255f, 255f) / 255;
            Singleton<EasyVibro>.Instance.Vibrate();
        }
        else
        {
            SaveManager.vibration = 0;
            vibrateStatus.text = "Vibration\nOFF";
            vibrationImage.color = new Color(255f, 255f, 255f, 120f) / 255;
        }
    }
}
