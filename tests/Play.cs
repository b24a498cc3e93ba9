using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens a scene from the example's scene list as the program does, with a fresh save folder and
/// the printed lines kept.
/// </summary>
public static class Play
{
    static StringWriter output;

    static Play()
    {
        Scenes.Register();
    }

    // saved: ES2 keys and values in pairs, saved before the scene loads.
    public static void Open(string scene, params object[] saved)
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        for (int i = 0; i < saved.Length; i += 2)
        {
            ES2.Save(saved[i + 1], (string)saved[i]);
        }
        Time.timeScale = 1;
        Application.targetFrameRate = -1;
        output = new StringWriter();
        Console.SetOut(output);
        Engine.Load(scene);
        Engine.Frame();
    }

    public static void Press(string command)
    {
        Program.Run("press " + command);
    }

    // Runs the frames of the given time, checks that the scene has not loaded yet, then that it
    // loads within 0.2 s more.
    public static void AssertLoadsAfter(string scene, float seconds)
    {
        Engine.Run(seconds);
        Assert.DoesNotContain("scene " + scene, Output);
        Engine.Run(0.2f);
        Assert.Contains("scene " + scene, Output);
    }

    public static string Output
    {
        get { return output.ToString(); }
    }

    public static int Count(string line)
    {
        return Output.Split('\n').Count(l => l.TrimEnd() == line);
    }

    public static T Find<T>() where T : Component
    {
        return Engine.objects.SelectMany(o => o.GetComponents<T>()).First();
    }

    public static GameObject Named(string name)
    {
        return Engine.objects.First(o => o.name == name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Named(name).GetComponent<T>();
    }
}
