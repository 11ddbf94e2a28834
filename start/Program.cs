// The engine's part (Unity is not on this machine): loads the boot scene, supplies the objects the loaded
// scene would hold, runs frames until the game has started, lets it run, then pauses and quits it.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        // The garden scene's own objects (scenes are engine files and are not written here).
        SceneManager.sceneLoaded += (scene, mode) => new GameObject("Main Camera").AddComponent<CameraController>();

        GameObject boot = new GameObject("Boot");
        boot.AddComponent<Entry>();
        boot.AddComponent<Boot>();

        if (!EngineLoop.Until(() => GameController.HasInstance && GameController.Instance.GameStarted, 3000))
        {
            Console.WriteLine("The game did not start.");
            return 1;
        }
        Console.WriteLine("Game started in scene " + SceneManager.GetActiveScene().name + ", location state: " + GameController.Instance.IsLocationState);

        EngineLoop.Frames(90);
        EngineLoop.Pause(true);
        EngineLoop.Quit();
        return 0;
    }
}
