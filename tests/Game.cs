using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host program does, a fresh scene over the given saved values, and plays
/// it through the host's own commands.
/// </summary>
public static class Game
{
    public static void Start(params (string key, object value)[] prefs)
    {
        Driver.Language = SystemLanguage.English;
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
        {
            if (value is int i)
            {
                PlayerPrefs.SetInt(key, i);
            }
            else if (value is float f)
            {
                PlayerPrefs.SetFloat(key, f);
            }
            else
            {
                PlayerPrefs.SetString(key, value.ToString());
            }
        }
        Restart();
    }

    /// <summary>
    /// A new run over the PlayerPrefs saved so far, as when the player starts the game again.
    /// </summary>
    public static void Restart()
    {
        Driver.Reset();
        Scene.Build();
        Driver.Step(Driver.FrameTime);
    }

    /// <summary>
    /// Runs host commands and returns what they printed.
    /// </summary>
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        foreach (var command in commands)
        {
            Commands.Run(command, output);
        }
        return output.ToString();
    }

    public static GameObject Find(string path)
    {
        return Commands.Find(path);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }
}
