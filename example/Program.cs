/*
 * Main reads its options in pairs, hooks logging onto the input events, and calls Start. Start
 * resets the host and the service classes, fills the store catalogue, registers the scene builders
 * and loads the first scene. The loop then echoes each line from standard input and prints
 * whatever Commands.Run returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EasyMobile.Demo;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Starts the game as the engine would: options --scene NAME, --lang zh, --prefs FILE; then reads
/// the host's commands from standard input, echoing each, until its end or Application.Quit.
/// </summary>
public static class Program
{
    /// <summary>Sets up the host, the services' stand-ins and the scenes, and loads the first scene.</summary>
    public static void Start(string prefsFile, string scene = "splash", SystemLanguage language = SystemLanguage.English,
        NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork)
    {
        Host.Reset(prefsFile, language, reachability);
        UnityEngine.Advertisements.Advertisement.Reset();
        Social.Reset();
        TournamentServer.Reset();
        StandInStore.SetCatalogue(new Dictionary<string, (string, string)>
        {
            // The catalogue is keyed by Purchaser's product IDs, each with a price string and a
            // description.
            [Purchaser.kProductIDConsumablePack1] = ("$0.99", "1000 Coins"),
            [Purchaser.kProductIDConsumablePack2] = ("$1.99", "2500 Coins"),
            [Purchaser.kProductIDConsumablePack3] = ("$4.99", "10000 Coins"),
            [Purchaser.kProductIDConsumablePack4] = ("$9.99", "25000 Coins"),
            [Purchaser.kProductIDNonConsumable] = ("$2.99", "Removes the ads"),
        });
        // ??= keeps a server that already exists when Start is called again. Scenes.MainScene
        // reads Dreamlo, so it has to be set before any scene loads.
        Scenes.Dreamlo ??= new DreamloServer();
        Scenes.Register();
        Host.LoadScene(scene);
    }

    static void Main(string[] args)
    {
        string scene = "splash", prefs = "playerprefs.txt";
        var language = SystemLanguage.English;
        // Options are read as flag and value. A final flag with no value is ignored, and an
        // unknown flag is skipped together with its value. --lang switches language only for "zh".
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--scene") scene = args[i + 1];
            else if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--lang" && args[i + 1] == "zh") language = SystemLanguage.ChineseSimplified;
        }
        // These handlers only log, so the input events show in the output.
        ColorChooser.colorSelected += color => Debug.Log("colorSelected " + color);
        TapTouchControl.OnSingleTap += () => Debug.Log("tap");
        TapTouchControl.OnDoubleTap += () => Debug.Log("double tap");
        TapTouchControl.OnHoldDown += () => Debug.Log("hold down");
        TapTouchControl.OnHoldUp += () => Debug.Log("hold up");
        Start(Path.GetFullPath(prefs), scene, language);
        Console.WriteLine($"started at scene {scene}; prefs {Path.GetFullPath(prefs)}; dreamlo {Scenes.Dreamlo.Url}");
        string line;
        // QuitRequested is checked before each read, so no further line is consumed once a command
        // has asked to quit.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string output = Commands.Run(line);
            // Commands with nothing to report print only their echo.
            if (output.Length > 0) Console.WriteLine(output);
        }
        Console.WriteLine(Host.QuitRequested ? "Application.Quit" : "end of input");
    }
}
