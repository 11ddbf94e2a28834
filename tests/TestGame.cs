using System;
using System.IO;
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as start/Program.cs does: the boot scene's objects, then frames until it has started.
/// </summary>
public static class TestGame
{
    static TestGame()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        SceneManager.sceneLoaded += (scene, mode) => new GameObject("Main Camera").AddComponent<CameraController>();
    }

    /// <summary>No objects, no save, the clock back in place.</summary>
    public static void Clear()
    {
        EngineLoop.Clear();
        PlayerPrefs.DeleteAll();
        DateTimeUtils.Shift = 0;
    }

    /// <summary>Boots on whatever save is stored (Clear first for a new player).</summary>
    public static GameController Boot()
    {
        EngineLoop.Clear();
        GameObject boot = new GameObject("Boot");
        boot.AddComponent<Entry>();
        boot.AddComponent<Boot>();
        Assert.True(EngineLoop.Until(() => GameController.HasInstance && GameController.Instance.GameStarted, 3000));
        return GameController.Instance;
    }

    public static GameController Start()
    {
        Clear();
        return Boot();
    }

    /// <summary>
    /// Enters the mode's level as a player does: the start window, opened as the event dialogs open it, and its
    /// play button.
    /// </summary>
    public static void Play(int level, Match3Type type = Match3Type.Default)
    {
        if (type == Match3Type.Default)
            StorageController.Instance.Progress.Match3Level = level;
        else
            StorageController.Instance.SavesData.Match3Block.GetMatch3Data(type, LevelLoadController.PromoType).level = level;
        LevelLoadController.Match3Type = type;
        PlayTheSavedLevel();
    }

    /// <summary>The start window of the current mode, opened with its saved level, and its play button.</summary>
    public static void PlayTheSavedLevel()
    {
        GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, null);
        ManagerLocator.Get<IDialogManager>().GetDialogByName<Match3StartDialog>("Match3StartDialog").playButton.onClick.Invoke();
    }
}
