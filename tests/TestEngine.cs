using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs with its own folder for the persistent data, in the working directory with an
/// empty Mods folder, on an emptied engine.
/// </summary>
public abstract class TestEngine : IDisposable
{
    protected static readonly string workingDirectory = Path.Combine(Path.GetTempPath(), "goose-tests", Guid.NewGuid().ToString("N"));
    protected readonly string folder;
    protected readonly StringWriter console = new StringWriter();
    readonly TextWriter originalOut = Console.Out;

    protected TestEngine()
    {
        // One working directory for the process, as a game has; each test its own data folder.
        Directory.CreateDirectory(Path.Combine(workingDirectory, "Mods"));
        Environment.CurrentDirectory = workingDirectory;
        folder = Path.Combine(workingDirectory, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Application.persistentDataPath = Path.Combine(folder, "Data");
        Console.SetOut(console);
        NewSession();
    }

    /// <summary>
    /// What the game keeps once per session lives in statics, which a new process would start
    /// afresh; each test, and each restart within one, models a new process by resetting them.
    /// </summary>
    protected void NewSession()
    {
        EngineLoop.Reset();
        typeof(SettingsWardrobe).GetProperty("Iniitialised").SetValue(null, false);
        typeof(ControllerManager).GetProperty("IsInitialized").SetValue(null, false);
        typeof(ControllerManager).GetField("controlMode", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, ControllerManager.ControlModeType.GAMEPLAY);
        typeof(PlayerPrefs).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        LocalizationManager.language = LocalizationLanguage.English;
        GameCollections.Instance = null;
        BaseManager.gameWorldActive = false;
        AchievementManager.achievementSystem = new StandaloneAchievementSystem();
    }

    protected Scene scene;
    protected HostConsole host;

    /// <summary>Builds the host's scene and runs its first frames, on the splash screen.</summary>
    protected Scene StartScene()
    {
        scene = Scene.Build();
        host = new HostConsole(scene, Console.Out);
        EngineLoop.RunFrames(2);
        return scene;
    }

    /// <summary>Builds the scene and plays through the menus into a new game in slot 0.</summary>
    protected Scene StartGame()
    {
        StartScene();
        Play("press confirm", "press confirm", "press confirm", "frames 2");
        return scene;
    }

    /// <summary>Types the lines into the host, as a player would.</summary>
    protected void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            host.Execute(line);
        }
    }

    /// <summary>The console's lines so far that contain the text.</summary>
    protected int CountLines(string text)
    {
        int count = 0;
        foreach (var line in console.ToString().Split('\n'))
        {
            if (line.Contains(text)) count++;
        }
        return count;
    }

    public virtual void Dispose()
    {
        EngineLoop.Reset();
        Console.SetOut(originalOut);
    }
}
