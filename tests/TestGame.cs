using System;
using System.IO;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on fresh files, and runs host commands.</summary>
static class TestGame
{
    public static string Dir;

    /// <summary>A first start: empty PlayerPrefs and cloud files, then the main menu.</summary>
    public static void Fresh()
    {
        Dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        Engine.PrefsPath = Path.Combine(Dir, "prefs.json");
        Restart();
    }

    /// <summary>Ends the process's state and starts again on the same files.</summary>
    public static void Restart()
    {
        Host.Reset();
        com.shephertz.app42.paas.sdk.csharp.App42Store.Path = Path.Combine(Dir, "app42.json");
        Host.Start();
    }

    /// <summary>Runs host command lines and answers what they printed.</summary>
    public static string Run(params string[] lines)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines) Host.Run(line);
        }
        finally { Console.SetOut(old); }
        return output.ToString();
    }
}
