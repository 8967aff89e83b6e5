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
        UnityEngine.Random.InitState(7);
        Program.Start(Prefs, scene, language, reachability);
    }

    public string Show() => Run("show");

    public static GameObject Find(string name) => Host.ActiveObjects.FirstOrDefault(g => g.name == name);

    /// <summary>Rides into the nearest obstacle and waits until the shake is over and the offer shows.</summary>
    public void Crash()
    {
        foreach (string obstacle in new[] { "Wall", "Spike", "Rock", "Laser", "GapCube", "CenterBlade", "BridgePiece" })
            if (Run("enter " + obstacle) == "") break;
        Run("wait 4");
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
    public static GameRun Played(int coins = 0, int highScore = 0, string scene = "main")
    {
        var first = new GameRun();
        first.Run("wait 0.5");
        State.tutorialScreen = true;
        State.coins = coins;
        State.careerHighScore = highScore;
        SaveManager.Instance.UpdateState();
        var run = new GameRun(scene, prefs: first.Prefs);
        run.Run("wait 0.5");
        return run;
    }

    public static void NoErrors() => Assert.Empty(Host.Errors);
}
