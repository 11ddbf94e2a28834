/*
 * Loads the scene saved as the last one, replacing the current scene, and completes when Unity
 * reports that the load has finished. When bundles are enabled, a saved "Island" scene is loaded
 * from the "island_scene" asset bundle instead, and "GardenScene" is loaded if that bundle fails.
 * While the load runs, GetProgress copies Unity's load progress into the base progress value.
 */
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitialLoadSceneOperation : GameLoadOperation
{
    private AsyncOperation _currentOperation = null;
    private bool _loadSceneFromBundle = false;

    /// <summary>
    /// With doAsync true, OperationsLoader starts this step and goes on to later steps without
    /// waiting for it.
    /// </summary>
    public InitialLoadSceneOperation(bool doOpAsync = false)
    {
        doAsync = doOpAsync;
    }

    public override void Do()
    {
        var sceneToLoad = StorageController.Instance.SavesData.LastScene;
        
        if (!AssetBundlesLoader.Instance.IsBundlesDisabled() && sceneToLoad.Equals("Island"))
        {
            LoadSceneFromBundle(sceneToLoad, "island_scene");
            return;
        }

        LoadScene(sceneToLoad);
    }

    private void LoadSceneFromBundle(string sceneName, string sceneBundleName)
    {
        _loadSceneFromBundle = true;

        AssetBundlesLoader.Instance.LoadAssetBundle(sceneBundleName, true, (bName, result) =>
        {
            sceneName = !result 
                ? "GardenScene" 
                : AssetBundlesLoader.Instance.GetSceneBundlePath(sceneBundleName, sceneName);

            LoadScene(sceneName);
        });
    }


    private void LoadScene(string sceneName)
    {
        _currentOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        _currentOperation.completed += OnSceneLoaded;
    }

    private void OnSceneLoaded(AsyncOperation asyncOperation)
    {
        // The handler detaches and the operation is cleared so that GetProgress stops reading it
        // before the step is marked complete.
        asyncOperation.completed -= OnSceneLoaded;
        _currentOperation = null;
        CompleteOperation();
    }

    public override float GetProgress()
    {
        if (_currentOperation != null)
        {
            _currentProgress = _currentOperation.progress * 1;
        }
        return base.GetProgress();
    }
}
