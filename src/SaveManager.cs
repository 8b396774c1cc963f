using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The saved settings and high scores, and the move timers that follow the speed. The save file
/// holds a "name=value" line for each int field.
/// </summary>
public static class SaveManager
{
    public static int level;
    public static int speed;
    public static int skin;
    public static int vibration;
    public static int audioEnabled;
    public static int playCounts;
    public static int versionCode;

    public static int highScoreTetris;
    public static int highScoreTank;
    public static int highScoreRacing;
    public static int highScoreSnake;
    public static int highScoreSupplementShooting;
    public static int highScoreShootingPlayers;
    public static int highScoreBrickBreaker;
    public static int highScoreFrog;
    public static int highScoreMatchThree;
    public static int highScoreTetrisTwo;
    public static int highScoreTetrisThree;
    public static int highScoreTetrisFour;
    public static int highScoreTetrisFive;
    public static int highScoreTetrisSix;
    public static int highScoreRacingTwo;
    public static int highScorePingPong;
    public static int highScoreRacingThree;

    public static float seperatorsMoveTimer;
    public static float racerEnemyMoveTimer;
    public static float seperatorsMoveFastTimer;
    public static float racerEnemyMoveFastTimer;

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.txt"); }
    }

    /// <summary>
    /// Starts from the first-run values (level 1, speed 1, sound on, the rest 0), then takes what
    /// the file holds.
    /// </summary>
    public static void LoadFile()
    {
        foreach (FieldInfo field in SavedFields())
        {
            field.SetValue(null, 0);
        }
        level = 1;
        speed = 1;
        audioEnabled = 1;
        if (File.Exists(FilePath))
        {
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] pair = line.Split('=');
                typeof(SaveManager).GetField(pair[0]).SetValue(null, int.Parse(pair[1]));
            }
        }
        ChangeGamesSetting();
    }

    public static void SaveFile()
    {
        List<string> lines = new List<string>();
        foreach (FieldInfo field in SavedFields())
        {
            lines.Add(field.Name + "=" + field.GetValue(null));
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(FilePath, lines);
    }

    /// <summary>
    /// Each speed step shortens the wait between two moves; the fast timers wait a quarter of it.
    /// Separators and enemies move at one pace.
    /// </summary>
    public static void ChangeGamesSetting()
    {
        seperatorsMoveTimer = 0.5f - (speed - 1) * 0.045f;
        racerEnemyMoveTimer = seperatorsMoveTimer;
        seperatorsMoveFastTimer = seperatorsMoveTimer / 4f;
        racerEnemyMoveFastTimer = seperatorsMoveFastTimer;
    }

    private static IEnumerable<FieldInfo> SavedFields()
    {
        foreach (FieldInfo field in typeof(SaveManager).GetFields())
        {
            if (field.FieldType == typeof(int))
            {
                yield return field;
            }
        }
    }
}
