/*
 * Tests the game's start-up path and its save. Each test boots through TestGame and steps the
 * engine with EngineLoop frames. It then checks the active scene, the location state and the
 * progress held by StorageController. The loader tests drive OperationsLoader with a stub
 * operation whose progress and completion the test controls, so the loader's averaging and end
 * callback can be checked frame by frame. Statics changed for a test, such as DateTimeUtils.Shift
 * and the task flag, are put back in finally blocks so later tests start from the same settings.
 */
using System;
using Assets.Scripts.Core;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootSkipsSwitchedOffTasksAndStartsTheGameInTheSavedGardenSceneInLocationState()
    {
        // Task index 1 of the initial bundles settings is switched off for this boot. The finally
        // block switches it on again so later tests that read the same settings see it enabled.
        InitialBundlesTaskSettings.TaskData referrals = ResourceManager.GetInitialBundlesTaskSettings().tasks[1].taskData;
        referrals.enabled = false;
        try
        {
            // TestGame.Start clears objects, saves and the clock shift, then runs frames until
            // GameController reports the game started. A switched-off task must therefore not
            // stall the boot.
            GameController game = TestGame.Start();

            Assert.True(game.IsLocationState);
            Assert.Equal("GardenScene", SceneManager.GetActiveScene().name);
            Assert.True(StorageController.Instance.isReady);
        }
        finally
        {
            referrals.enabled = true;
        }
    }

    [Fact]
    public void PauseWritesTheSaveAndTheNextRunReadsItBackMovedOn()
    {
        TestGame.Start();
        EngineLoop.Frame();
        // Pausing writes the save, and this first run's sign-in count and save time become the
        // baseline.
        EngineLoop.Pause(true);
        ProgressData first = StorageController.Instance.Progress;
        int firstSignIns = first.SignInCount, firstSaveTime = first.SaveTime;
        try
        {
            // The clock moves an hour ahead and the game boots again without Clear, so the stored
            // save is kept. The second run must count one more sign-in and stamp a save time at
            // least 3600 later: a first save time of T gives at least T + 3600.
            DateTimeUtils.Shift = 3600;
            TestGame.Boot();
            EngineLoop.Frame();
            EngineLoop.Pause(true);

            SavesData second = StorageController.Instance.SavesData;
            Assert.Equal("GardenScene", second.LastScene);
            Assert.Equal(firstSignIns + 1, second.Progress.SignInCount);
            Assert.True(second.Progress.SaveTime >= firstSaveTime + 3600);
        }
        finally
        {
            // Shift is static, so it is reset here even when an assertion fails.
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void FixFillsMissingBlocksUpdateStampsAndIslandBlocksServeOnlyTheIslandScene()
    {
        TestGame.Start();
        var saves = new SavesData();
        // A fresh SavesData has none of these blocks until Fix fills the location block, the
        // island block and the progress.
        saves.Fix();
        Assert.NotNull(saves.LB);
        Assert.NotNull(saves.ILB);
        Assert.NotNull(saves.Progress);

        // Update stamps the last scene and the save time. The range allows the current second or
        // the one before, because the clock can tick between Update and the check.
        saves.Update();
        Assert.Equal("GardenScene", saves.LastScene);
        Assert.InRange(saves.Progress.SaveTime, DateTimeUtils.GetCurrentTime() - 1, DateTimeUtils.GetCurrentTime());
        Assert.Same(saves.LB, saves.GetCurrentLocationBlock());

        // Once the Island scene is active, GetCurrentLocationBlock answers with the island block
        // instead of the main one.
        SceneManager.LoadSceneAsync("Island", LoadSceneMode.Single);
        EngineLoop.Frame();
        Assert.Same(saves.ILB, saves.GetCurrentLocationBlock());
    }
}

public class OperationsTests
{
    /// <summary>
    /// Stub operation: Do does nothing, GetProgress returns whatever the test sets, and Finish
    /// marks it complete through CompleteOperation.
    /// </summary>
    private class StepOperation : GameLoadOperation
    {
        public float progress;

        public override void Do()
        {
        }

        public override float GetProgress()
        {
            return progress;
        }

        public void Finish()
        {
            CompleteOperation();
        }
    }

    [Fact]
    public void LoaderReportsMeanProgressWithNaNAsZeroAndCompletesOnceAllAreDone()
    {
        TestGame.Clear();
        var a = new StepOperation { progress = 1f };
        var b = new StepOperation { progress = float.NaN };
        var c = new StepOperation { progress = 0.5f };
        OperationsLoader loader = new GameObject("loader").AddComponent<OperationsLoader>();
        float reported = -1f;
        bool? result = null;

        // Reported progress is the mean with NaN counted as 0: (1 + 0 + 0.5) / 3 = 0.5. No result
        // is given while any operation is unfinished.
        loader.LoadAsync(new GameLoadOperation[] { a, b, c }, p => reported = p, ok => result = ok);
        EngineLoop.Frames(3);
        Assert.Equal(0.5f, reported);
        Assert.Null(result);

        a.Finish();
        b.Finish();
        c.Finish();
        // With all three finished, one frame lets the loader report true and destroy its own
        // object, so the Unity object then compares as false.
        EngineLoop.Frame();
        Assert.True(result);
        Assert.False(loader);
    }

    [Fact]
    public void AbortEndsTheLoaderWithFalse()
    {
        TestGame.Clear();
        OperationsLoader loader = new GameObject("loader").AddComponent<OperationsLoader>();
        bool? result = null;
        loader.LoadAsync(new GameLoadOperation[] { new StepOperation() }, null, ok => result = ok);

        // Aborting while an operation is still running ends with false after one frame, and the
        // loader object is gone.
        loader.Abort();
        EngineLoop.Frame();

        Assert.False(result);
        Assert.False(loader);
    }

    [Fact]
    public void StartUpOperationsFollowTheirRules()
    {
        TestGame.Clear();
        GameManager.Init();
        StorageController.Instance.ReadAll();

        // A null bundle name and a name with no matching task both complete at once.
        var noBundle = new LoadInitialBundleOperation(null);
        noBundle.Do();
        Assert.True(noBundle.isDone);
        var noTask = new LoadInitialBundleOperation("no_such_bundle");
        noTask.Do();
        Assert.True(noTask.isDone);

        // With Facebook logged out, the progress comparison completes at once.
        FB.IsLoggedIn = false;
        var compare = new CompareProgressOperation();
        compare.Do();
        Assert.True(compare.isDone);

        var advertising = new LoadAdvertisingOperation();
        advertising.Do();
        Assert.True(advertising.isDone);

        // With Island as the last scene, the scene operation loads from the island scene bundle.
        // The active scene name must equal the path AssetBundlesLoader gives for that bundle and
        // scene, within 30 frames.
        StorageController.Instance.SavesData.LastScene = "Island";
        var island = new InitialLoadSceneOperation();
        island.Do();
        Assert.True(EngineLoop.Until(() => island.isDone, 30));
        Assert.Equal(AssetBundlesLoader.Instance.GetSceneBundlePath("island_scene", "Island"), SceneManager.GetActiveScene().name);
    }
}
