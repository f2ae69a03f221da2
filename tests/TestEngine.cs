using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs in a fresh folder, the working directory with an empty Mods folder and the
/// persistent data path, on an emptied engine.
/// </summary>
public abstract class TestEngine : IDisposable
{
    protected readonly string folder;
    protected readonly StringWriter console = new StringWriter();
    readonly TextWriter originalOut = Console.Out;

    protected TestEngine()
    {
        folder = Path.Combine(Path.GetTempPath(), "goose-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Mods"));
        Environment.CurrentDirectory = folder;
        Application.persistentDataPath = Path.Combine(folder, "Data");
        Console.SetOut(console);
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

    public void Dispose()
    {
        EngineLoop.Reset();
        Console.SetOut(originalOut);
    }
}
