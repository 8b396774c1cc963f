/*
 * Checks RacingTwo's car against its grid. It covers the starting car shape on the bottom rows,
 * one column per press within columns 1 to 8, a grid cell that blocks a move, and the exit button
 * returning to the list with this game still chosen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RacingTwoTests : SceneTest
{
    static float CarColumn()
    {
        return Named("RacerTwo").Single().position.x;
    }

    /// <summary>
    /// Each press is a full down and up, so each one counts as its own move.
    /// </summary>
    static void Press(string key, int times)
    {
        for (int i = 0; i < times; i++)
        {
            Run("down " + key, "up " + key);
        }
    }

    [Fact]
    public void TheCarMovesOneColumnPerPressWithinOneToEightAndHeldCellsBlockIt()
    {
        Launch("RacingTwo");
        Assert.EndsWith("|....#.....|\n|...###....|\n|....#.....|\n|...#.#....|", Screen());
        Press("RightArrow", 5);
        Assert.Equal(8f, CarColumn());
        // Eight presses left from 8 would pass 0, so ending at 1 shows the column is held at 1.
        Press("LeftArrow", 8);
        Assert.Equal(1f, CarColumn());

        // The Dot is parented while the block is at the origin, so moving the block carries the
        // Dot's world position to (3, 2). UpdateGrid then marks that cell, which is enough to stop
        // a move right from column 1.
        GameObject block = new GameObject("Block");
        new GameObject("Dot").transform.SetParent(block.transform);
        block.transform.position = new Vector3(3, 2, 0);
        RacingTwoManager.Instance.UpdateGrid(block.transform);
        Press("RightArrow", 1);
        Assert.Equal(1f, CarColumn());

        Run("GUIManager.PressExitBtn");
        Assert.Empty(Named("RacerTwo"));
        Assert.Equal(SelectGameStatus.SelectRacingTwo, gui.selectGameStatus);
    }
}
