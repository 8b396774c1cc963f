/*
 * Exercises the shell around the games: start-up from the save, the logo and the game list, the
 * level and speed buttons, start, pause and exit, settings, skins, game over, notices and links,
 * and the heads-up display. Each test starts from a deleted save folder through SceneTest. Calling
 * Start again reloads the scene on whatever earlier steps saved, which is how persistence is
 * checked. Results are read from the text screen, the GUI fields, SaveManager's static values,
 * Engine.quit and the messages that Asked drains.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class ShellTests : SceneTest
{
    [Fact]
    public void StartUpLoadsTheSaveCountsThePlayAndFitsTheCamera()
    {
        // A fresh save gives level 1, speed 1, sound on, vibration off, and this first play
        // counted.
        Assert.Equal(new[] { 1, 1, 1, 0, 1 }, new[] { SaveManager.level, SaveManager.speed, SaveManager.audioEnabled, SaveManager.vibration, SaveManager.playCounts });
        Assert.Equal(11.25f, Camera.main.orthographicSize, 3);
        // Level, speed, skin, vibration and sound are changed here, then ExitGame quits. The next
        // Start must bring every one of them back and count a second play.
        Choose("Racing", 3, 2);
        Run("GUIManager.SelectRedSkin", "GUIManager.ChangeVibrationState", "GUIManager.PressAudioBtn", "GUIManager.ExitGame");
        Assert.True(Engine.quit);

        Start();
        Assert.Equal(new[] { "3", "2" }, new[] { gui.level.text, gui.speed.text });
        Assert.Equal(2, SaveManager.playCounts);
        Assert.Contains("skin Casing_Red", Screen());
        Assert.Contains("sound icon dimmed  Vibration ON, icon lit", Screen());
    }

    [Theory]
    [InlineData("PressStartPauseGame")]
    [InlineData("PressEnter")]
    [InlineData("PressNextGameBtn")]
    [InlineData("PressPrevGameBtn")]
    [InlineData("PressLevelBtn")]
    [InlineData("PressSpeedBtn")]
    public void EachButtonOpensTheListFromTheLogo(string button)
    {
        // From the logo, each of these buttons only opens the list at Tetris. None of them starts
        // a game or changes the level or speed.
        Run("GUIManager." + button);
        Assert.Equal(MenuStatus.SelectingGame, gui.menuStatus);
        Assert.Equal(SelectGameStatus.SelectTetris, gui.selectGameStatus);
        Assert.Equal(PlayGameStatus.None, GameManager.Instance.playGameStatus);
        Assert.Equal(new[] { 1, 1 }, new[] { SaveManager.level, SaveManager.speed });
    }

    [Fact]
    public void NextAndPrevWalkTheSeventeenGamesAndWrapAndTheHighScoreFollows()
    {
        // Only Tank and RacingThree have saved high scores.
        WriteSave("highScoreTank=300", "highScoreRacingThree=900");
        Start();
        // The first Next only opens the list at Tetris. Prev then wraps back to RacingThree, the
        // last of the seventeen games.
        Run("GUIManager.PressNextGameBtn", "GUIManager.PressPrevGameBtn");
        Assert.Equal(SelectGameStatus.SelectRacingThree, gui.selectGameStatus);
        Assert.Contains("high score 900", Screen());
        // Two Nexts go from RacingThree to Tetris and then Tank, with Tank's saved 300 shown.
        Run("GUIManager.PressNextGameBtn", "GUIManager.PressNextGameBtn");
        Assert.Equal(SelectGameStatus.SelectTank, gui.selectGameStatus);
        Assert.Contains("high score 300", Screen());
        // From Tank at index 1, sixteen Nexts make index 17, which wraps to Tetris at 0. Nothing
        // was saved for Tetris, so its high score shows 0.
        for (int i = 0; i < 16; i++)
        {
            Run("GUIManager.PressNextGameBtn");
        }
        Assert.Equal(SelectGameStatus.SelectTetris, gui.selectGameStatus);
        Assert.Contains("high score 0", Screen());
    }

    [Fact]
    public void LevelAndSpeedRiseToTenAndWrapWithTheTimersFollowingTheSpeed()
    {
        // The first press only opens the list, so the next nine take the level from 1 to 10, and
        // one more wraps it to 1.
        Run("GUIManager.PressLevelBtn");
        for (int i = 0; i < 9; i++)
        {
            Run("GUIManager.PressLevelBtn");
        }
        Assert.Equal("10", gui.level.text);
        Run("GUIManager.PressLevelBtn");
        Assert.Equal("1", gui.level.text);

        // Speed 2 shortens the Racing enemy timer, sets the separators timer equal to it, and
        // leaves the fast timer shorter still.
        float speedOne = SaveManager.racerEnemyMoveTimer;
        Run("GUIManager.PressSpeedBtn");
        Assert.Equal("2", gui.speed.text);
        Assert.True(SaveManager.racerEnemyMoveTimer < speedOne);
        Assert.Equal(SaveManager.racerEnemyMoveTimer, SaveManager.seperatorsMoveTimer);
        Assert.True(SaveManager.racerEnemyMoveFastTimer < SaveManager.racerEnemyMoveTimer);
        // Eight of these presses take the speed from 2 to 10 and the ninth wraps it to 1,
        // restoring the speed-1 timer exactly.
        for (int i = 0; i < 9; i++)
        {
            Run("GUIManager.PressSpeedBtn");
        }
        Assert.Equal("1", gui.speed.text);
        Assert.Equal(speedOne, SaveManager.racerEnemyMoveTimer);

        // Once a game is started, the level and speed buttons leave both values at 1.
        Run("GUIManager.PressStartPauseGame", "GUIManager.PressLevelBtn", "GUIManager.PressSpeedBtn");
        Assert.Equal(new[] { "1", "1" }, new[] { gui.level.text, gui.speed.text });
    }

    [Theory]
    [InlineData("PressStartPauseGame")]
    [InlineData("PressEnter")]
    public void StartOrEnterLaunchesTheChosenGame(string button)
    {
        // Either button starts Racing, clears the list's choice, draws the road's bottom row and
        // relabels the exit button.
        Choose("Racing");
        Run("GUIManager." + button);
        Assert.Equal(PlayGameStatus.PlayRacing, GameManager.Instance.playGameStatus);
        Assert.Equal(SelectGameStatus.None, gui.selectGameStatus);
        Assert.EndsWith("|#.#.#....#|", Screen());
        Assert.Equal("EXIT\nMENU", gui.exitBtnLabel.text);
    }

    [Fact]
    public void StartPauseTogglesThePauseAndTheMenusAndLeavingPauseToo()
    {
        Run("GUIManager.SkipNotification");
        Launch("Racing");
        // Paused after a second, the PAUSE text blinks: across twenty 0.1 s waits it is seen both
        // shown and hidden, while the bricks do not move.
        Run("wait 1", "GUIManager.PressStartPauseGame");
        Assert.Contains("pause on, icon lit, PAUSE text shown blinking", Screen());
        string road = Bricks();
        HashSet<bool> shown = new HashSet<bool>();
        for (int i = 0; i < 20; i++)
        {
            Run("wait 0.1");
            shown.Add(gui.pauseNotification.enabled);
        }
        Assert.Equal(2, shown.Count);
        Assert.Equal(road, Bricks());

        // Waits for the blink to be off before resuming. After Start and Enter, the screen reports
        // the pause off with its icon dimmed.
        WaitUntil(() => !gui.pauseNotification.enabled, 1);
        Run("GUIManager.PressStartPauseGame", "GUIManager.PressEnter");
        Assert.Contains("pause off, icon dimmed, PAUSE text shown  ", Screen());
        // Opening the settings sets timeScale to 0, and going back from them leaves it at 0.
        Run("GUIManager.PressSettingBtn");
        Assert.Contains("menus SettingMenu", Screen());
        Assert.Equal(0f, Time.timeScale);
        Run("GUIManager.BackSelectGameMenu");
        Assert.Contains("menus none", Screen());
        Assert.Equal(0f, Time.timeScale);

        // Pausing and then leaving the app keeps time stopped, and the single play is in the save.
        Run("GUIManager.PressStartPauseGame", "leave");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("playCounts=1", SavedLines());
    }

    [Fact]
    public void ExitEndsTheGameAndAtTheListOpensTheExitMenuWhichBackCloses()
    {
        Run("GUIManager.SkipNotification");
        Launch("Racing");
        // Exit from a paused game restores timeScale 1, ends the game with Racing still chosen,
        // and removes the car.
        Run("wait 1", "GUIManager.PressStartPauseGame", "GUIManager.PressExitBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("choosing SelectRacing  playing None  menus none  exit button EXIT GAME", Screen());
        Assert.Empty(Named("RacerPlayer"));
        // At the list, Exit opens the ExitMenu, and each Escape press closes or reopens it.
        // ExitGame then quits with versionCode=2 in the save.
        Run("GUIManager.PressExitBtn");
        Assert.Contains("menus ExitMenu", Screen());
        Run("down Escape", "up Escape");
        Assert.Contains("menus none", Screen());
        Run("down Escape", "up Escape");
        Assert.Contains("menus ExitMenu", Screen());
        Run("GUIManager.ExitGame");
        Assert.True(Engine.quit);
        Assert.Contains("versionCode=2", SavedLines());
    }

    [Theory]
    [InlineData("Tetris")]
    [InlineData("Tank")]
    [InlineData("Racing")]
    [InlineData("Snake")]
    [InlineData("SupplementShooting")]
    [InlineData("ShootingPlayers")]
    [InlineData("BrickBreaker")]
    [InlineData("Frog")]
    [InlineData("MatchThree")]
    [InlineData("TetrisTwo")]
    [InlineData("TetrisThree")]
    [InlineData("TetrisFour")]
    [InlineData("TetrisFive")]
    [InlineData("TetrisSix")]
    [InlineData("RacingTwo")]
    [InlineData("PingPong")]
    [InlineData("RacingThree")]
    public void ExitFromEachGameReturnsToTheList(string game)
    {
        // Each of the seventeen games launches from the list and returns there on Exit with the
        // same game still chosen. The enum names are "Play" or "Select" followed by the game.
        Launch(game);
        Assert.Equal("Play" + game, GameManager.Instance.playGameStatus.ToString());
        Run("GUIManager.PressExitBtn");
        Assert.Equal(PlayGameStatus.None, GameManager.Instance.playGameStatus);
        Assert.Equal("Select" + game, gui.selectGameStatus.ToString());
        Assert.Equal(MenuStatus.SelectingGame, gui.menuStatus);
    }

    [Fact]
    public void SettingsTurnTheSoundAndTheVibrationOnAndOff()
    {
        // The settings open over the NotificationMenu that is still shown, and Asked drains the
        // messages before each check.
        Run("GUIManager.PressSettingBtn");
        Assert.Contains("menus NotificationMenu SettingMenu", Screen());
        Asked();
        // With sound off, a list button asks for no sound. With sound back on, it plays
        // clickButton.
        Run("GUIManager.PressAudioBtn", "GUIManager.PressNextGameBtn");
        Assert.Contains("sound icon dimmed", Screen());
        Assert.DoesNotContain("sound", Asked());
        Run("GUIManager.PressAudioBtn", "GUIManager.PressNextGameBtn");
        Assert.Contains("sound icon lit", Screen());
        Assert.Contains("sound clickButton", Asked());

        // Vibration starts off, so Start asks for no vibrate. Turning it on asks for one itself,
        // and Start then vibrates. After it is turned off again, Start does not.
        Run("GUIManager.PressStartPauseGame");
        Assert.DoesNotContain("vibrate", Asked());
        Run("GUIManager.ChangeVibrationState");
        Assert.Contains("Vibration ON, icon lit", Screen());
        Assert.Contains("vibrate", Asked());
        Run("GUIManager.PressStartPauseGame");
        Assert.Contains("vibrate", Asked());
        Run("GUIManager.ChangeVibrationState", "GUIManager.PressStartPauseGame");
        Assert.Contains("Vibration OFF, icon dimmed", Screen());
        Assert.DoesNotContain("vibrate", Asked());
    }

    [Theory]
    [InlineData("Yellow", "Casing_Yellow, ControlBtnNormalBlue_Yellow, ControlBtnPressedBlue_Yellow, SettingBtnNormalGreen_Yellow, text rgb(0,0,0), title rgb(0,0,0)")]
    [InlineData("Pink", "Casing_Pink, ControlBtnNormalYellow_Pink, ControlBtnPressedYellow_Pink, SettingBtnNormalGreen_Pink, text rgb(0,0,0), title rgb(42,67,165)")]
    [InlineData("Black", "Casing_Black, ControlBtnNormalYellow_Black, ControlBtnPressedYellow_Black, SettingBtnNormalGreen_Black, text rgb(255,255,255), title rgb(42,67,165)")]
    [InlineData("Blue", "Casing_Blue, ControlBtnNormalYellow_Blue, ControlBtnPressedYellow_Blue, SettingBtnNormalGreen_Blue, text rgb(0,0,0), title rgb(0,0,0)")]
    [InlineData("Green", "Casing_Green, ControlBtnNormalYellow_Green, ControlBtnPressedYellow_Green, SettingBtnNormalBlue_Green, text rgb(0,0,0), title rgb(0,0,0)")]
    [InlineData("Red", "Casing_Red, ControlBtnNormalYellow_Red, ControlBtnPressedYellow_Red, SettingBtnNormalYellow_Red, text rgb(255,255,255), title rgb(255,255,255)")]
    [InlineData("Purple", "Casing_Purple, ControlBtnNormalYellow_Purple, ControlBtnPressedYellow_Purple, SettingBtnNormalYellow_Purple, text rgb(255,255,255), title rgb(255,255,255)")]
    [InlineData("Orange", "Casing_Orange, ControlBtnNormalYellow_Orange, ControlBtnPressedYellow_Orange, SettingBtnNormalYellow_Orange, text rgb(255,255,255), title rgb(255,255,255)")]
    [InlineData("Blue2", "Casing_Blue2, ControlBtnNormalYellow_Blue2, ControlBtnPressedYellow_Blue2, SettingBtnNormalYellow_Blue2, text rgb(255,255,255), title rgb(255,255,255)")]
    [InlineData("Green2", "Casing_Green2, ControlBtnNormalYellow_Green2, ControlBtnPressedYellow_Green2, SettingBtnNormalYellow_Green2, text rgb(255,255,255), title rgb(255,255,255)")]
    public void EachSkinSetsTheCasingButtonsAndTextsAndIsRestoredAtStart(string skin, string look)
    {
        // Each skin sets the casing, the control and setting button sprites, and the text and
        // title colours.
        Run("GUIManager.Select" + skin + "Skin");
        Assert.Contains("skin " + look, Screen());
        // Yellow and then the tested skin are selected before ExitGame, and the next Start must
        // show the tested skin again.
        Run("GUIManager.SelectYellowSkin", "GUIManager.Select" + skin + "Skin", "GUIManager.ExitGame");
        Start();
        Assert.Contains("skin " + look, Screen());
    }

    [Fact]
    public void GameOverSweepsThenShowsTheFinishMenuEveryOtherTimeThroughTheAdAndReplays()
    {
        Launch("Racing");
        // Unsteered, Racing loses every life within 120 seconds. The game ends first with the grid
        // sweep shown and the finish menu hidden.
        WaitUntil(() => GameManager.Instance.playGameStatus == PlayGameStatus.None, 120);
        Assert.True(IntroductionMenu.Instance.gridMino.gameObject.activeSelf);
        Assert.False(gui.finishMenu.activeSelf);
        // Within 2 seconds the sweep is gone and the finish menu is up. The first finish asks for
        // an interstitial ad and shows equal score and high score.
        WaitUntil(() => gui.finishMenu.activeSelf, 2);
        Assert.False(IntroductionMenu.Instance.gridMino.gameObject.activeSelf);
        Assert.Contains("interstitial ad", Asked());
        Assert.Contains("FinishMenu (score " + gui.highScore.text + ", high score " + gui.highScore.text + ")", Screen());

        // RePlay restarts with full lives. The second finish asks for no ad, so the ad comes every
        // other time. Back then returns to the list with Racing chosen.
        Run("GUIManager.RePlay");
        Assert.Contains("playing PlayRacing  menus NotificationMenu", Screen());
        Assert.Contains("lives oooo", Screen());
        WaitUntil(() => gui.finishMenu.activeSelf, 120);
        Assert.DoesNotContain("interstitial ad", Asked());
        Run("GUIManager.BackSelectGameMenu");
        Assert.Contains("choosing SelectRacing  playing None  menus NotificationMenu  exit", Screen());
    }

    [Fact]
    public void TheUpdateNoticeShowsUntilSkippedAndTheLinksOpenTheirPages()
    {
        // The update notice shows at start. GoToUpdate opens the store page and hides the notice
        // only for this run, since the next Start shows it again. SkipNotification hides it for
        // later starts as well.
        Assert.Contains("menus NotificationMenu", Screen());
        Run("GUIManager.GoToUpdate");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.brickgame", Asked());
        Assert.Contains("menus none", Screen());
        Start();
        Assert.Contains("menus NotificationMenu", Screen());
        Run("GUIManager.SkipNotification");
        Start();
        Assert.Contains("menus none", Screen());

        // Asking for the notice while the feedback menu is open leaves the feedback menu alone on
        // screen. LeaveFeedBack opens the store page.
        Run("GUIManager.ShowFeedBackMenu", "GUIManager.ShowNotificationMenu");
        Assert.Contains("menus FeedbackMenu  ", Screen());
        Run("GUIManager.LeaveFeedBack", "GUIManager.ExitGame");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.brickgame", Asked());
        // Only four starts have run in this test, yet the play count reads 16 after leaving
        // feedback.
        Start();
        Assert.Equal(16, SaveManager.playCounts);

        // These four buttons each ask for exactly one message, in this order: three pages opened,
        // then the leaderboard message.
        Run("GUIManager.MoreGames", "GUIManager.BuyProVersion", "GUIManager.Facebook", "GUIManager.ShowLeaderBoard");
        Assert.Equal(new[] { "open https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID",
            "open https://play.google.com/store/apps/details?id=com.example.brickgamepro",
            "open https://www.facebook.com/examplebrickpage", "leaderboard: stand-in, the service is not here" }, Asked().Split('\n'));
    }

    [Fact]
    public void TheHeadsUpDisplayShowsTheWinGridTheGoalTheLivesAndTheBoy()
    {
        // The win grid fills the top rows in a checkerboard and is gone within 3.5 s.
        Run("GUIManager.ShowGridWin");
        Assert.Contains("|.#.#.#.#.#|\n|#.#.#.#.#.|", Screen());
        Run("wait 3.5");
        Assert.DoesNotContain("#", Bricks());

        Launch("Racing");
        Assert.Contains("g o a l 0/50  lives oooo", Screen());
        Assert.Contains("boy in action", Screen());
        // The culture is set to de-DE, which writes decimals with a comma, for the 1.5 s wait. It
        // is restored before the asserts, so a failing assert cannot leave it set for later tests.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Run("wait 1.5");
        string screen = Screen();
        Run("wait 0.5");
        CultureInfo.CurrentCulture = culture;
        // The boy is in action at 1.5 s and idle by 2 s.
        Assert.Contains("boy in action", screen);
        Assert.Contains("boy idle", Screen());
        Run("GUIManager.PressExitBtn");
        // At level 10 speed 10, the display shows Endless in place of the goal.
        Choose("Racing", 10, 10);
        Run("GUIManager.PressStartPauseGame");
        Assert.Contains("E n d l e s s   lives oooo", Screen());
    }
}
