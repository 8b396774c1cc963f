/*
 * Plays the Racing game through SceneTest the way a player would. The tests cover lane changes by
 * key and by button, scoring for a passed enemy, a crash, the fast button, and the fifty-pass
 * goal, which raises the speed first and then the level. Each test launches from the logo with a
 * chosen level and speed. It then mixes input lines given to Run with frame loops (DriveRacing,
 * WaitUntil). It reads the results back from the text screen, the GUI fields and SaveManager's
 * static values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RacingTests : SceneTest
{
    /// <summary>
    /// Single throws unless exactly one RacerPlayer exists, so call this only while the car is on
    /// the road, not in the moment after a crash.
    /// </summary>
    static Transform Car()
    {
        return Named("RacerPlayer").Single();
    }

    [Fact]
    public void ArrowsAndButtonsChangeLaneAndAPassedEnemyScoresBySpeedAndLevel()
    {
        // Level 2, speed 3: the score of 210 asserted below for the first pass belongs to these
        // two values.
        Launch("Racing", 2, 3);
        // Lanes sit at x 3 and 6. Holding Right for half a second still moves the car only one
        // lane. The on-screen buttons do the same through StartMove and EndMove.
        Run("down RightArrow", "wait 0.5");
        Assert.Equal(6f, Car().position.x);
        Run("up RightArrow", "down LeftArrow", "up LeftArrow");
        Assert.Equal(3f, Car().position.x);
        Run("RacingManager.StartMoveRight", "wait 0.5", "RacingManager.EndMove");
        Assert.Equal(6f, Car().position.x);
        Run("RacingManager.StartMoveLeft", "RacingManager.EndMove");
        Assert.Equal(3f, Car().position.x);

        // Steers past enemies for up to 30 seconds until the score leaves 0, which is the first
        // pass. The saved high score follows the same 210, and the goal counts 1 of 50 with all
        // four lives left.
        DriveRacing(() => gui.currentScore.text != "0", 30);
        Assert.Contains("score 210  high score 210", Screen());
        Assert.Contains("g o a l 1/50  lives oooo", Screen());
        Assert.Equal(210, SaveManager.highScoreRacing);
    }

    [Fact]
    public void ACrashCostsALifeAndRestartsTheRoad()
    {
        // Left unsteered, the car is hit within 30 seconds. One life mark turns to a dash and the
        // car is removed. A second later it is back at (3, 2), every enemy is at y 20 or above,
        // and the game is still running.
        Launch("Racing");
        WaitUntil(() => Screen().Contains("lives -ooo"), 30);
        Assert.Empty(Named("RacerPlayer"));
        Run("wait 1");
        Assert.Equal(new Vector3(3, 2, 0).ToString(), Car().position.ToString());
        Assert.True(Named("RacerEnemy").All(e => e.position.y >= 20));
        Assert.Equal(PlayGameStatus.PlayRacing, GameManager.Instance.playGameStatus);
    }

    [Fact]
    public void TheFastButtonSpeedsTheRoadUntilReleased()
    {
        Launch("Racing");
        // Measures how far the lowest enemy falls per second: 2 units at speed 1, 5 to 9 while the
        // fast button is held, and 2 to 3 once it is released. The looping sound starts with the
        // fast button and stops with it.
        Transform enemy = Named("RacerEnemy").OrderBy(e => e.position.y).First();
        float y = enemy.position.y;
        Run("wait 1");
        Assert.Equal(2f, y - enemy.position.y);
        y = enemy.position.y;
        Run("RacingManager.StartMoveEnemiesFast", "wait 1");
        Assert.InRange(y - enemy.position.y, 5f, 9f);
        Assert.Contains("sound highSpeed (looping)", Asked());
        Run("RacingManager.EndMoveEnemiesFast");
        Assert.Contains("sound highSpeed stopped", Asked());
        y = enemy.position.y;
        Run("wait 1");
        Assert.InRange(y - enemy.position.y, 2f, 3f);
    }

    [Fact]
    public void FiftyPassesRaiseTheSpeedFirst()
    {
        Launch("Racing");
        // At level 1 speed 1, fifty passes within 300 seconds take the speed to 2 while the level
        // stays 1. The score is 5000 at that moment.
        DriveRacing(() => SaveManager.speed == 2, 300);
        Assert.Contains("score 5000  high score 5000", Screen());
        Assert.Equal(new[] { "1", "Speed up", "2" }, new[] { gui.level.text, gui.speedLabel.text, gui.speed.text });
        // The enemy step timer for speed 2, compared to 3 decimals.
        Assert.Equal(0.455f, SaveManager.racerEnemyMoveTimer, 3);
        // The new level and speed show on the screen only after a little over two seconds.
        Run("wait 2.1");
        Assert.Contains("Level 1  Speed 2", Screen());
    }

    [Fact]
    public void AtTopSpeedFiftyPassesRaiseTheLevel()
    {
        // At speed 10, a full goal raises the level instead: from 4 to 5, with the speed kept at
        // 10 and the goal count back at 0 of 50.
        Launch("Racing", 4, 10);
        DriveRacing(() => SaveManager.level == 5, 200);
        Assert.Equal(new[] { "Level up", "5", "10" }, new[] { gui.levelLabel.text, gui.level.text, gui.speed.text });
        Assert.Contains("g o a l 0/50", Screen());
    }

    [Fact]
    public void ASpeedUpUnderAnotherIdentifierQuitsTheAppSomeSecondsLater()
    {
        // From level 10 speed 9, the next speed-up reaches speed 10 at level 10, and the screen
        // then shows Endless.
        Launch("Racing", 10, 9);
        DriveRacing(() => SaveManager.speed == 10, 200);
        Assert.Contains("E n d l e s s", Screen());
        // Under this build's identifier the app quits some seconds after that speed-up. It does
        // not quit within the first 14 seconds, but it does within the 15 that follow, and level
        // 10 speed 10 are in the save.
        DriveRacing(() => Engine.quit, 14);
        Assert.False(Engine.quit);
        DriveRacing(() => Engine.quit, 15);
        Assert.True(Engine.quit);
        Assert.Contains("level=10 speed=10", SavedLines());
    }
}
