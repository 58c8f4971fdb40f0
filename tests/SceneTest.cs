using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with empty PlayerPrefs, the web folder stubs/web and no NDI sources; Run feeds
// the example's commands and returns everything printed so far.
public abstract class SceneTest
{
    protected readonly StringWriter output = new();
    protected static readonly string Web = Path.GetFullPath(Path.Combine(Here(), "../../stubs/web"));
    static string Here([CallerFilePath] string file = "") => file;

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("UNITY_WEB_ROOT", Web);
        Environment.SetEnvironmentVariable("NDI_SOURCES", null);
        Engine.Build = Scenes.Build;
    }

    protected string Run(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
        return output.ToString();
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<Text>(name).text;
}
