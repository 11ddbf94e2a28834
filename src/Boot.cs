using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// The boot scene's own object: loads the modules and the save, runs the start-up operations, then
/// starts the game (GameController.FullReset loads the saved scene and resets the game). The game
/// server's callbacks go to GSEventHandler, the level and purchase events to the level analytics
/// asset.
/// </summary>
public class Boot : MonoBehaviour
{
    private static readonly GSEventHandler ServerEvents = new GSEventHandler();
    private static readonly Match3LevelAnalyticsHandler LevelAnalytics = Resources.Load<Match3LevelAnalyticsHandler>("Match3LevelAnalyticsHandler");

    private void Start()
    {
        EventManager.Instance.AddHandlers(new object[] { ServerEvents, LevelAnalytics });
        GameManager.Init();
        StorageController.Instance.ReadAll();
        GameController game = GameController.Instance;

        var operations = new List<GameLoadOperation> { new ShowInitialBundlesSizeOperation() };
        foreach (InitialBundlesTaskSettings.InitialBundleTask task in ResourceManager.GetInitialBundlesTaskSettings().tasks)
        {
            // A switched off task has nothing to load.
            if (task.taskData.CanDoTask())
            {
                operations.Add(new LoadInitialBundleOperation(task.GetBundleId()));
            }
        }
        operations.Add(new CompareProgressOperation());
        operations.Add(new LoadAdvertisingOperation());

        OperationsLoader loader = new GameObject("OperationsLoader").AddComponent<OperationsLoader>();
        loader.LoadAsync(operations.ToArray(), null, done => game.FullReset());
    }
}
