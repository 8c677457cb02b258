// The host's part of the game, what Unity and the login scene give the scripts: it builds the
// scene objects that the scripts look up, adds GameStart, then reads commands, one a line, and
// runs the engine stand-in's frames.
//   usage: Example <persistent-data folder> [random seed]
//   frames N | tap NAME | press NAME | release NAME | drag NAME DX DY | scroll NAME N
//   key K down | key K up | show | quit
using System;
using System.Globalization;
using System.IO;
using FairyGUI;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string dataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "PersistentData");
        Directory.CreateDirectory(dataPath);
        EngineHost.SetPersistentDataPath(dataPath);
        // The seed is set only when a second argument is given. A value that is not a number makes
        // int.Parse throw here, outside Run's catch, and the program stops.
        if (args.Length > 1)
            EngineHost.Seed(int.Parse(args[1]));

        GameObject camera = new GameObject("Main Camera");
        // The tag lets Camera.main find this camera, and Show reads its position through
        // Camera.main.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        camera.AddComponent<ADSManager>();
        new GameObject("Directional Light");
        new GameObject("GameStart").AddComponent<GameStart>();

        string line;
        // The loop stops at the end of input or at a quit command. Either way EngineHost.Quit runs
        // once afterwards, and the exit code is always 0.
        while ((line = Console.ReadLine()) != null && Run(line.Trim()))
        {
        }
        EngineHost.Quit();
        return 0;
    }

    static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines that begin with # are skipped without being echoed.
        if (w.Length == 0 || w[0].StartsWith("#"))
            return true;
        // Each command is echoed before it runs, so every following line of output can be matched
        // to the command that produced it.
        Console.WriteLine("> " + line);
        try
        {
            switch (w[0])
            {
                case "frames": EngineHost.RunFrames(int.Parse(w[1])); break;
                case "tap": Found(StageHost.Tap(w[1]), w[1]); break;
                case "press": Found(StageHost.Press(w[1]), w[1]); break;
                case "release": Found(StageHost.Release(w[1]), w[1]); break;
                case "drag": Found(StageHost.Drag(w[1], Number(w[2]), Number(w[3])), w[1]); break;
                case "scroll": Found(StageHost.Scroll(w[1], int.Parse(w[2])), w[1]); break;
                case "key":
                    // The key name is matched ignoring case. An unknown name throws
                    // ArgumentException, which is reported as a bad command. Any third word other
                    // than "down" releases the key.
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                    if (w[2] == "down")
                        EngineHost.HoldKey(key);
                    else
                        EngineHost.ReleaseKey(key);
                    break;
                case "show": Show(); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("bad command: " + line);
        }
        return true;
    }

    /// <summary>
    /// Parsing with the invariant culture means "0.5" reads the same whatever the machine's locale
    /// is.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Found(bool found, string name)
    {
        // The StageHost calls return false when the named object is not showing.
        if (!found)
            Console.WriteLine("not showing: " + name);
    }

    static void Show()
    {
        Console.Write(StageHost.Describe());
        GameObject car = GameObject.FindWithTag("Player");
        if (car != null)
        {
            Vector3 f = car.transform.forward;
            // The heading is measured from +z toward +x. A forward of (1,0,0) prints 90.0, and
            // (0,0,-1) prints 180.0.
            Console.WriteLine("car at " + car.transform.position + " heading " + (Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg).ToString("0.0", CultureInfo.InvariantCulture));
        }
        Console.WriteLine("camera at " + Camera.main.transform.position);
        GameObject road = GameObject.Find("RoadManager");
        if (road != null && road.transform.childCount > 0)
            Console.WriteLine("road " + road.transform.childCount + " pieces from " + road.transform.GetChild(0).position + " to " + road.transform.GetChild(road.transform.childCount - 1).position);
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (source.isPlaying)
                Console.WriteLine("audio " + source.clip.name + " volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture) + (source.loop ? " loop" : ""));
        Console.WriteLine("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " scale " + Time.timeScale);
    }
}
