using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Starts the game as the README does, through the example, in a fresh persistent-data folder,
/// feeds it a command script and keeps what it printed.
/// </summary>
public class GameRun
{
    public string DataPath { get; private set; }
    public string Output { get; private set; }

    public GameRun(string dataPath = null)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    }

    public string SavedJson { get { return File.ReadAllText(Path.Combine(DataPath, "LocalData.json")); } }

    /// <summary>Runs the script and returns what the game printed.</summary>
    public string Play(string script, int seed = 1)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "Example.dll \"" + DataPath + "\" " + seed);
        info.WorkingDirectory = AppContext.BaseDirectory;
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(script.Replace(";", "\n") + "\n");
            p.StandardInput.Close();
            Output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
        }
        Assert.DoesNotContain("Exception:", Output);
        return Output;
    }

    /// <summary>What the last show printed.</summary>
    public string LastShow
    {
        get { return Output.Substring(Output.LastIndexOf("> show", StringComparison.Ordinal)); }
    }
}
