using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start for each test: no objects, the player's data in a new folder, and a data folder made
/// from the shipped Resources with the given files (path without ".json" -> JSON text) replaced.
/// </summary>
public static class TestScene
{
    public static string Fresh(Dictionary<string, string> files = null, string remoteConfig = null)
    {
        Engine.Reset();
        string root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        string resources = Path.Combine(root, "Resources");
        string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(resources, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        if (files != null)
        {
            foreach (KeyValuePair<string, string> file in files)
            {
                string target = Path.Combine(resources, file.Key + ".json");
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllText(target, file.Value);
            }
        }
        string remote = null;
        if (remoteConfig != null)
        {
            remote = Path.Combine(root, "remote.json");
            File.WriteAllText(remote, remoteConfig);
        }
        Directory.CreateDirectory(Path.Combine(root, "storage"));
        Environment.SetEnvironmentVariable("UNITY_RESOURCES", resources);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", Path.Combine(root, "save"));
        Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", remote);
        Environment.SetEnvironmentVariable("FIREBASE_STORAGE", Path.Combine(root, "storage"));
        return root;
    }

    /// <summary>Loads every table through ConfigManager.Init, as the menu does at boot.</summary>
    public static void LoadConfig()
    {
        bool loaded = false;
        new GameObject("ConfigManager").AddComponent<ConfigManager>().Init(() => loaded = true);
        Assert.True(Engine.RunUntil(() => loaded));
    }
}
