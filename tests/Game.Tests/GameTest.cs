using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine stand-in afresh on a new, empty data folder, as a first launch on a
/// new device, and fails if the game's code threw anywhere.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir;

    protected GameTest()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("GAME_GDPR", null);
        Environment.SetEnvironmentVariable("GAME_AUDIT", null);
        Engine.Reset();
        TrackedEvents.Clear();
        Device.Reset();
    }

    /// <summary>Saved data as a device would hold it before the launch: "Key": number or "Key": "text".</summary>
    protected void SavedData(string ints, string strings = "")
    {
        File.WriteAllText(Path.Combine(DataDir, "prefs.json"), "{\"ints\":{" + ints + "},\"strings\":{" + strings + "}}");
    }

    /// <summary>Launches the game and runs until the launch loader has finished.</summary>
    protected static void Launch()
    {
        Host.Start();
        Host.Wait(5);
    }

    /// <summary>In the host's level: pulls Plug1 (which frees Plug2), walks on to the girl's sub-level and touches her.</summary>
    protected static void WinTheLevel()
    {
        Click("Plug1");
        Host.Wait(5);
        Assert.Equal(1, GameManager.Instance.NowLevelIndex);
        Host.Run("contact Player Girl");
        Host.Wait(6);
    }

    protected static void Click(string path)
    {
        Assert.DoesNotContain("nothing", Host.Run("click " + path));
    }

    protected static string Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    protected static T Window<T>(EUIName name) where T : UIWindowBase
    {
        return UIManager.Instance.GetOpenWindow<T>(name);
    }

    public void Dispose()
    {
        var thrown = Engine.Exceptions.ToList();
        Engine.Reset();
        Directory.Delete(DataDir, true);
        Assert.Empty(thrown);
    }
}
