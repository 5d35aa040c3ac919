using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty scene, as the engine loads one, with saves in a temporary folder.
/// </summary>
public abstract class SceneTest
{
    protected static readonly string dataPath = Path.Combine(Path.GetTempPath(), "GameTests-" + Environment.ProcessId);

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", dataPath);
        Directory.CreateDirectory(dataPath);
        Engine.NewScene();
        new GameObject("TimeManager").AddComponent<TimeManager>();
    }

    protected static T Make<T>(string name = "go", Component parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>Adds the component to an inactive object, so its fields can be set before Awake.</summary>
    protected static T MakeAsleep<T>(string name = "go") where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    protected static void Frames(int count, float step = 0.1f)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame(step);
    }

    /// <summary>What the action logs.</summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Loads the saved progress again, as GlobalDataFile.Init does once.</summary>
    protected static void LoadSavedProgress()
    {
        typeof(GlobalDataFile).GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
    }

    protected static World NewWorld()
    {
        World world = Make<World>("World");
        world.player = Make<EntityPlayer>("Player");
        return world;
    }
}
