using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then reads the player's controller from standard input, one line
/// a command (see README), running the engine's frame loop.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "Data");
        var scene = Scene.Build();
        // The settings asset a debug build would carry: cheats and the FPS overlay on request.
        GameSettings.currentSettings.allowCheats |= Array.IndexOf(args, "-allowCheats") >= 0;
        GameSettings.currentSettings.showFPS |= Array.IndexOf(args, "-showFPS") >= 0;
        var console = new HostConsole(scene, Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && console.Execute(line))
        {
        }
        // The runtime runs the game's finalizers as it shuts down (~Rebinder logs as it stops its mappers), when the
        // console's stream may already be closed: from here on, output goes nowhere.
        Console.SetOut(System.IO.TextWriter.Null);
    }
}
