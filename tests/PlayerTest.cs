using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Points persistentDataPath at a folder of the test's own, and runs the player's scene with the
/// game's data files as a user would, through input lines.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected readonly string DataPath;
    protected readonly StringWriter Output = new StringWriter();
    protected Scene Scene;

    protected PlayerTest()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        DataPath = Application.persistentDataPath;
    }

    protected GameManager Game { get { return Scene.Game; } }

    protected void Launch()
    {
        Scene = new Scene(Path.Combine(AppContext.BaseDirectory, "Data"));
    }

    /// <summary>Takes the lines and returns what the player printed meanwhile.</summary>
    protected string Take(params string[] lines)
    {
        int start = Output.GetStringBuilder().Length;
        foreach (var line in lines)
            Scene.Take(line, Output);
        return Output.ToString().Substring(start);
    }

    /// <summary>Asserts that the lines appear in the output in this order.</summary>
    protected static void InOrder(string output, params string[] lines)
    {
        int at = 0;
        foreach (var line in lines)
        {
            at = output.IndexOf(line, at);
            Assert.True(at >= 0, "missing in order: " + line + "\n" + output);
        }
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        Directory.Delete(folder, true);
    }
}
