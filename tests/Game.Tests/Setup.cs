using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene per process, as Unity does: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new start of the program for each test: its own data folder, Android, the log kept.</summary>
public static class TestHost
{
    public static List<string> Log = new List<string>();

    public static string Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        Application.platform = RuntimePlatform.Android;
        TJCfg.config = TJCfg.adOpen = false;
        Log = new List<string>();
        Debug.Output = Log.Add;
        Engine.Reset();
        return dir;
    }
}
