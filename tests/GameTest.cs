using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine with the start's scenes and its own saved preferences,
/// and fails if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Scenes.Register();
        Commands.spawned = 0;
        UIManager.gameModeVal = 1;
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.path);
        Assert.Empty(Host.Errors);
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Commands.Run(line);
        }
    }

    /// <summary>Loads the scene and runs the frame in which its scripts start.</summary>
    protected static void Load(int index)
    {
        Application.LoadLevelAsync(index);
        Host.Step(Commands.Frame);
        Host.Step(Commands.Frame);
    }

    /// <summary>How many objects of that name are in play.</summary>
    protected static int Count(string name) => Host.FindAll<Transform>().FindAll(t => t.name == name).Count;

    protected static T One<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
}
