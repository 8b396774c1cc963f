using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene, then takes one line at a time from standard input, runs it
/// and prints the screen. A line is a button ("GUIManager.PressStartPauseGame" calls that method on
/// the scene's GUIManager), "down KEY" or "up KEY", "wait SECONDS", or "leave" and "return" for the
/// app losing and getting back the focus. The end of input quits. A number as the first argument
/// seeds the random numbers.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60f;

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Scene.Load();
        Engine.Frame(FrameTime);
        Console.WriteLine(TextScreen.Draw());
        Engine.messages.Clear();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Run(line.Trim());
            Console.WriteLine(TextScreen.Draw());
            Engine.messages.Clear();
        }
        Application.Quit();
    }

    /// <summary>
    /// Runs one input line, then one frame, so the next screen shows what it did.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ');
        if (words[0] == "wait")
        {
            Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        if (words[0] == "down")
        {
            Input.PressKey(Enum.Parse<KeyCode>(words[1]));
        }
        else if (words[0] == "up")
        {
            Input.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
        }
        else if (words[0] == "leave" || words[0] == "return")
        {
            Engine.Send("OnApplicationPause", words[0] == "leave");
        }
        else
        {
            Press(words[0]);
        }
        Engine.Frame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>
    /// A button's click or pointer event: the public method on the scene's object of that type.
    /// </summary>
    static void Press(string button)
    {
        string[] parts = button.Split('.');
        Type type = typeof(GUIManager).Assembly.GetType(parts[0]) ?? typeof(GUIManager).Assembly.GetType("Framework." + parts[0]);
        MethodInfo method = type == null || parts.Length != 2 ? null : type.GetMethod(parts[1], Type.EmptyTypes);
        if (method == null)
        {
            Console.WriteLine("no such button: " + button);
            return;
        }
        method.Invoke(UnityEngine.Object.FindObjectOfType(type), null);
    }
}
