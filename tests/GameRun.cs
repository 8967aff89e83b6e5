using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A start of the example's game, as `dotnet run --project example` does it, driven through the
/// host's commands. Each test gets its own PlayerPrefs file.
/// </summary>
public sealed class GameRun
{
    public readonly string Prefs;

    public GameRun(string scene = "main", SystemLanguage language = SystemLanguage.English,
        NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork, string prefs = null)
    {
        Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        // A new process would start with no store connection.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Program.Start(Prefs, scene, language, reachability);
    }

    /// <summary>Runs the commands; answers with what the last one printed.</summary>
    public string Run(params string[] lines)
    {
        string output = "";
        foreach (string line in lines) output = Commands.Run(line);
        return output;
    }

    public static SaveState State => SaveManager.Instance.state;

    /// <summary>The menu of a second start, after a first whose tutorial was done with these coins.</summary>
    public static GameRun Played(int coins = 0, int highScore = 0)
    {
        var first = new GameRun();
        first.Run("wait 0.5");
        State.tutorialScreen = true;
        State.coins = coins;
        State.careerHighScore = highScore;
        SaveManager.Instance.UpdateState();
        var run = new GameRun(prefs: first.Prefs);
        run.Run("wait 0.5");
        return run;
    }

    public static void NoErrors() => Assert.Empty(Host.Errors);
}
