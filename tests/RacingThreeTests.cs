/*
 * Plays the RacingThree game, whose car moves between lanes at x 1, 4 and 7. The tests cover
 * one-lane moves per press, scoring, a crash and restart, the weighted obstacle list that grows
 * with the level, and the wider gap left after some cars at high speed. Steering goes through
 * DriveRacingThree, which takes the lanes each obstacle holds from the x of its lastDots.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RacingThreeTests : SceneTest
{
    /// <summary>
    /// Single throws unless exactly one RacerThree exists, so call this only while the car is on
    /// the road.
    /// </summary>
    static float CarLane()
    {
        return Named("RacerThree").Single().position.x;
    }

    [Fact]
    public void EachPressMovesOneLaneWithinThreeAndAPassedObstacleScoresBySpeedAndLevel()
    {
        Launch("RacingThree", 2, 3);
        // The car starts in lane 4. A held Right moves it one lane to 7, another press at 7 leaves
        // it there, and three Left presses from 7 stop at lane 1.
        Assert.Equal(4f, CarLane());
        Run("down RightArrow", "wait 0.3");
        Assert.Equal(7f, CarLane());
        Run("up RightArrow", "down RightArrow", "up RightArrow");
        Assert.Equal(7f, CarLane());
        Run("RacingThreeManager.StartMoveLeft", "RacingThreeManager.StartMoveLeft", "RacingThreeManager.StartMoveLeft");
        Assert.Equal(1f, CarLane());

        // Same level 2 and speed 3 as the Racing test, yet the first pass here scores 165.
        DriveRacingThree(() => gui.currentScore.text != "0", 30);
        Assert.Contains("score 165  high score 165", Screen());
        Assert.Contains("g o a l 1/50  lives oooo", Screen());
    }

    [Fact]
    public void ACrashCostsALifeAndRestartsTheRoad()
    {
        Launch("RacingThree");
        // After the crash and one second, the car is back in lane 4 and every obstacle is at y 19
        // or above.
        WaitUntil(() => Screen().Contains("lives -ooo"), 30);
        Run("wait 1");
        Assert.Equal(4f, CarLane());
        Assert.True(Object.FindObjectsOfType<EnemyRacingThree>().All(o => o.transform.position.y >= 19));
    }

    [Fact]
    public void TheWeightedListFollowsTheLevelAndIsRebuiltOnALevelUp()
    {
        // At level 2 the list holds 9 prefabs, 3 of them ObstacleCenter.
        Launch("RacingThree", 2, 10);
        List<GameObject> list = RacingThreeManager.Instance.listObstaclesPrefab;
        Assert.Equal(9, list.Count);
        Assert.Equal(3, list.Count(o => o.name == "ObstacleCenter"));
        // The test keeps the list it read first, so the rebuild at level 3 must refill that same
        // list. It grows to 12 with one ObstacleLeftCenter.
        DriveRacingThree(() => SaveManager.level == 3, 200);
        Assert.Equal("Level up", gui.levelLabel.text);
        Assert.Equal(12, list.Count);
        Assert.Equal(1, list.Count(o => o.name == "ObstacleLeftCenter"));
    }

    [Fact]
    public void AtHighSpeedTheGapAfterTwoCarsThreeColumnsApartWidens()
    {
        // Level 6 speed 9 for the full 40 seconds, since the predicate always returns false. For
        // each pair of neighbouring obstacles in height order, it records whether the lower one's
        // last dots are two cars three columns apart, plus the y distance to the next obstacle.
        Launch("RacingThree", 6, 9);
        HashSet<string> gaps = new HashSet<string>();
        DriveRacingThree(() =>
        {
            EnemyRacingThree[] obstacles = Object.FindObjectsOfType<EnemyRacingThree>().OrderBy(o => o.transform.position.y).ToArray();
            for (int i = 1; i < obstacles.Length; i++)
            {
                List<Transform> last = obstacles[i - 1].lastDots;
                bool threeApart = last.Count == 2 && Mathf.Abs((int)last[0].position.x - (int)last[1].position.x) == 3;
                gaps.Add(threeApart + " " + (obstacles[i].transform.position.y - obstacles[i - 1].transform.position.y));
            }
            return false;
        }, 40);
        // The gaps seen must be exactly 10 and 9 after other obstacles and 12 after such a pair,
        // with no life lost along the way.
        Assert.Equal(new[] { "False 10", "False 9", "True 12" }, gaps.OrderBy(g => g));
        Assert.Contains("lives oooo", Screen());
    }
}
