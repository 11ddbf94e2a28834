/*
 * Each getter hands its own static field to Load by reference, so the first call reads the asset
 * from Resources and later calls return that cached object.
 */
using UnityEngine;

/// <summary>
/// The settings assets, each loaded once from Resources.
/// </summary>
public static class ResourceManager
{
    private static GeneralSettings _generalSettings;
    private static GameSettings _gameSettings;
    private static SceneSettings _sceneSettings;
    private static BundlesLoadSettings _bundlesLoadSettings;
    private static InitialBundlesTaskSettings _initialBundlesTaskSettings;

    public static GeneralSettings GetGeneralSettings()
    {
        return Load(ref _generalSettings, "GeneralSettings");
    }

    public static GameSettings GetGameSettings()
    {
        return Load(ref _gameSettings, "GameSettings");
    }

    public static SceneSettings GetSceneSettings()
    {
        return Load(ref _sceneSettings, "SceneSettings");
    }

    public static BundlesLoadSettings GetBundlesLoadSettings()
    {
        return Load(ref _bundlesLoadSettings, "BundlesLoadSettings");
    }

    public static InitialBundlesTaskSettings GetInitialBundlesTaskSettings()
    {
        return Load(ref _initialBundlesTaskSettings, "InitialBundlesTaskSettings");
    }

    private static T Load<T>(ref T cached, string path) where T : ScriptableObject
    {
        // Unity's overloaded null check also treats a destroyed asset as null, so an unloaded
        // settings object is loaded again; a path without an asset stays null and is retried on
        // every call.
        if (cached == null)
        {
            cached = Resources.Load<T>(path);
        }
        return cached;
    }
}
