using System;
using StandIn;
using UnityEngine;

/// <summary>
/// The start of the game: builds the scene, runs it through the engine stand-in's driver and reads
/// commands from standard input until quit, the end of input or Application.Quit.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--language")
            {
                Driver.Language = Enum.Parse<SystemLanguage>(args[++i], true);
            }
            else if (args[i] == "--prefs")
            {
                prefs = args[++i];
            }
        }
        Driver.LoadPrefs(prefs);
        Scene.Build();
        Driver.Step(Driver.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line, Console.Out))
        {
        }
        Driver.SavePrefs(prefs);
        return 0;
    }
}
