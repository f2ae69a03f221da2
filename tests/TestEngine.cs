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
