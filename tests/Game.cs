using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the host's own scene and commands, in a data folder of its own.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string Data;
    readonly StringWriter log = new StringWriter();
    readonly TextWriter stderr = Console.Error;

    public Game(int seed = 1, string data = null)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "sudoku-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Data);
        Console.SetError(log);
        GameHost.Boot(Data, seed);
    }

    /// <summary>The log (stderr) written since the game started.</summary>
    public string Log { get { return log.ToString(); } }

    /// <summary>Runs host commands, one a line, and returns what they print.</summary>
    public string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands) output += GameHost.Run(command);
        return output;
    }

    public string Show() { return GameHost.Run("show"); }

    /// <summary>Starts a board from the start screen; the guide of a first game is closed when asked.</summary>
    public void Start(string mode, string difficulty, bool closeGuide = true)
    {
        Do("click ButtonManagerOfMain Click" + mode + "Btn", "click ButtonManagerOfMain Click" + difficulty + "Btn", "wait 0.1");
        if (closeGuide && GameHost.Find("GuidePanel").activeSelf)
            Do("click " + mode + "Guide BtnClose");
        Do("wait 1.1");
    }

    /// <summary>A second start of the app on the same data folder.</summary>
    public void Restart(int seed = 1)
    {
        log.GetStringBuilder().Clear();
        GameHost.Boot(Data, seed);
    }

    public static T Get<T>(string name) where T : Component { return GameHost.Get<T>(name); }

    public static string Text(string name) { return GameHost.Get<UnityEngine.UI.Text>(name).text; }

    public void Dispose()
    {
        Console.SetError(stderr);
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
