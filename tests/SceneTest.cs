using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene on a fresh save and drives it as a user does, with its input lines.
/// </summary>
public abstract class SceneTest
{
    protected static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "brickgame-tests");

    protected GUIManager gui;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
        if (Directory.Exists(SaveFolder))
        {
            Directory.Delete(SaveFolder, true);
        }
        UnityEngine.Random.InitState(1);
        Start();
    }

    /// <summary>
    /// Starts the app on the save that is there.
    /// </summary>
    protected void Start()
    {
        Scene.Load();
        Engine.Frame(Program.FrameTime);
        gui = GUIManager.Instance;
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    protected static string Screen()
    {
        return TextScreen.Draw();
    }

    /// <summary>
    /// The brick screen alone, without the display above it.
    /// </summary>
    protected static string Bricks()
    {
        string screen = Screen();
        return screen.Substring(screen.IndexOf('|'));
    }

    protected static string SavedLines()
    {
        return string.Join(" ", File.ReadAllLines(Path.Combine(SaveFolder, "save.txt")));
    }

    protected static void WriteSave(params string[] lines)
    {
        Directory.CreateDirectory(SaveFolder);
        File.WriteAllLines(Path.Combine(SaveFolder, "save.txt"), lines);
    }

    /// <summary>
    /// What the stand-ins were asked since the last call.
    /// </summary>
    protected static string Asked()
    {
        string asked = string.Join("\n", Engine.messages);
        Engine.messages.Clear();
        return asked;
    }

    /// <summary>
    /// From the logo, walks the list to the game and sets the level and speed.
    /// </summary>
    protected void Choose(string game, int level = 1, int speed = 1)
    {
        Run("GUIManager.PressNextGameBtn");
        while (gui.selectGameStatus.ToString() != "Select" + game)
        {
            Run("GUIManager.PressNextGameBtn");
        }
        while (SaveManager.level != level)
        {
            Run("GUIManager.PressLevelBtn");
        }
        while (SaveManager.speed != speed)
        {
            Run("GUIManager.PressSpeedBtn");
        }
    }

    protected void Launch(string game, int level = 1, int speed = 1)
    {
        Choose(game, level, speed);
        Run("GUIManager.PressStartPauseGame");
    }

    protected static List<Transform> Named(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name).ToList();
    }

    /// <summary>
    /// Runs frames until done or the time is up, steering the Racing car past the enemies.
    /// </summary>
    protected static void DriveRacing(Func<bool> done, float seconds)
    {
        Drive(done, seconds, () => Steer("RacerPlayer", new[] { 3, 6 }, 6,
            Named("RacerEnemy").Select(e => (e.position.y, new[] { (int)e.position.x })).ToList()));
    }

    protected static void DriveRacingThree(Func<bool> done, float seconds)
    {
        Drive(done, seconds, () => Steer("RacerThree", new[] { 1, 4, 7 }, 7,
            UnityEngine.Object.FindObjectsOfType<EnemyRacingThree>().Select(o => (o.transform.position.y, o.lastDots.Select(d => (int)d.position.x).ToArray())).ToList()));
    }

    protected static void WaitUntil(Func<bool> done, float seconds)
    {
        Drive(done, seconds, () => { });
    }

    static void Drive(Func<bool> done, float seconds, Action steer)
    {
        for (int i = 0; i < seconds / Program.FrameTime && !done() && !Engine.quit; i++)
        {
            steer();
            Engine.Frame(Program.FrameTime);
        }
    }

    /// <summary>
    /// Presses one lane towards a lane that the next car ahead leaves free, when the lane beside
    /// holds no car that a move into it would hit. A car that is ahead, at y from ahead up, hits a
    /// player in its lanes on its next step.
    /// </summary>
    static void Steer(string player, int[] lanes, int ahead, List<(float y, int[] lanes)> cars)
    {
        Transform car = Named(player).FirstOrDefault();
        (float y, int[] lanes) next = cars.Where(c => c.y >= ahead).OrderBy(c => c.y).FirstOrDefault();
        if (car == null || next.lanes == null)
        {
            return;
        }
        int lane = (int)car.position.x;
        int target = lanes.Where(l => !next.lanes.Contains(l)).OrderBy(l => Math.Abs(l - lane)).First();
        int beside = lane + Math.Sign(target - lane) * 3;
        if (target != lane && !cars.Any(c => -1 <= c.y && c.y <= ahead && c.lanes.Contains(beside)))
        {
            KeyCode key = target > lane ? KeyCode.RightArrow : KeyCode.LeftArrow;
            Input.PressKey(key);
            Engine.Frame(Program.FrameTime);
            Input.ReleaseKey(key);
        }
    }
}
