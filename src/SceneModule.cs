using System;
using System.Collections;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game scenes (garden, island) and their location assets, shows the loading screen meanwhile and tells
/// the game when a load has finished. Shipped as the Resources asset "SceneModule".
/// </summary>
public class SceneModule : ScriptableObject
{
    private const string LOADING_SCREEN = "SceneLoadingScreen";

    public AssetBundleGameObject<UIGameWindow> GameUI;

    private Action _onLoaded;
    private bool _initialLoading;
    private float _initialProgress;
    private AsyncOperation _sceneLoading;
    private bool _waitingForAssets;

    public string CurrentScene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>
    /// A lot of the location that is loaded (the island's on the island, the garden's elsewhere).
    /// </summary>
    public bool IsLocationItem(LocationOptions options)
    {
        return options.HasFlag(CurrentScene == "Island" ? LocationOptions.Island : LocationOptions.MainScene);
    }

    /// <summary>
    /// 0..1 over the running load: the scene up to 0.9, then the location assets; 1 when nothing loads.
    /// </summary>
    public float LoadingProgress
    {
        get
        {
            if (_sceneLoading != null)
            {
                return _sceneLoading.progress * 0.9f;
            }
            if (_initialLoading)
            {
                return _initialProgress * 0.9f;
            }
            return _waitingForAssets ? 0.9f : 1f;
        }
    }

    /// <summary>
    /// Loads the saved scene through InitialLoadSceneOperation behind the loading screen, then its location
    /// assets, then calls onLoaded. reloadScene: the current location's assets are unloaded first.
    /// </summary>
    public void InitialLoad(Action onLoaded, bool reloadScene)
    {
        _onLoaded = onLoaded;
        if (reloadScene)
        {
            GameController.Instance.Locations.UnloadAssets();
        }
        ShowLoadingScreen();
        _initialLoading = true;
        _initialProgress = 0f;
        OperationsLoader loader = new GameObject("OperationsLoader").AddComponent<OperationsLoader>();
        loader.LoadAsync(new GameLoadOperation[] { new InitialLoadSceneOperation() }, progress => _initialProgress = progress, done =>
        {
            _initialLoading = false;
            LoadLocationAssets();
        });
    }

    public void LoadGameScene(string sceneName, bool showLoadingScreen)
    {
        _onLoaded = null;
        GameController.Instance.Locations.UnloadAssets();
        LoadScene(sceneName, showLoadingScreen);
    }

    private void LoadScene(string sceneName, bool showLoadingScreen)
    {
        if (showLoadingScreen)
        {
            ShowLoadingScreen();
        }
        _sceneLoading = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        _sceneLoading.completed += operation =>
        {
            _sceneLoading = null;
            LoadLocationAssets();
        };
    }

    private void ShowLoadingScreen()
    {
        UISceneLoadingScreen screen = UIMainController.Instance.GetWindow<UISceneLoadingScreen>(LOADING_SCREEN);
        screen.ChangeLoadingMode(UISceneLoadingScreen.LoadingMode.SwitchScene);
        screen.OpenWindow();
    }

    private void LoadLocationAssets()
    {
        _waitingForAssets = true;
        GameController.Instance.Locations.LoadLocationAssets(null);
    }

    /// <summary>
    /// Ends a scene load when its assets are in and resumes the cutscenes. Asset reloads inside a scene (chapter
    /// switch, back from match-3) end nothing else.
    /// </summary>
    public void OnLocationAssetsLoaded()
    {
        // The buildings are in: scenario steps may act on them again (LoadLocationAssets paused them),
        // unless a match-3 level covers the garden.
        ActionManager.Instance.Pause(ActionManager.Instance.IsCutSceneOpen);
        // So may the passers and animals (paused by match-3 or a progress reset), once no level covers the garden.
        if (!GameController.Instance.IsMatch3State)
        {
            PassersController.Instance.PauseSystem(false);
            AnimalsController.Instance.PauseSystem(false);
        }
        if (!_waitingForAssets)
        {
            return;
        }
        _waitingForAssets = false;
        Action onLoaded = _onLoaded;
        _onLoaded = null;
        onLoaded?.Invoke();
        GameController.Instance.SceneLoadingFinished();
        GameController.Instance.StartCoroutine(CloseLoadingScreen());
    }

    private IEnumerator CloseLoadingScreen()
    {
        if (UIMainController.Instance.HasWindow(LOADING_SCREEN))
        {
            UISceneLoadingScreen screen = UIMainController.Instance.GetWindow<UISceneLoadingScreen>(LOADING_SCREEN);
            screen.CloseWindow(true);
            while (screen.IsWindowPlayAnim())
            {
                yield return null;
            }
        }
        GameController.Instance.SceneLoadingFinishedAnim();
    }
}
