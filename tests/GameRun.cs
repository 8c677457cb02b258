using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Starts the game as the README does, through the built example, in a fresh persistent-data
/// folder, feeds it a command script (';' between commands) and keeps what it printed.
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
        Assert.DoesNotContain("not showing:", Output);
        return Output;
    }

    /// <summary>What the n-th show printed (0 the first, -1 the last).</summary>
    public string Show(int n = -1)
    {
        string[] shows = Output.Split("> show");
        return shows[n < 0 ? shows.Length + n : n + 1].Split("\n> ")[0];
    }

    /// <summary>The quoted text of the first object of that name in a show.</summary>
    public string Text(string name, int n = -1)
    {
        return Regex.Match(Show(n), " " + name + @" \[\w+\][^""\n]*""([^""]*)""").Groups[1].Value;
    }

    public float CarZ(int n = -1)
    {
        return Number(Regex.Match(Show(n), @"car at \([-\d.]+, [-\d.]+, ([-\d.]+)\)").Groups[1].Value);
    }

    static float Number(string s)
    {
        return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
    }

    public float Heading(int n = -1)
    {
        return Number(Regex.Match(Show(n), @"heading ([-\d.]+)").Groups[1].Value);
    }
}
