using System;
using UnityEngine;

/// <summary>
/// Where dialog prefabs come from: the dialogs bundle once it is registered, Resources before that.
/// </summary>
public static class ResourceLocator
{
    private const string DIALOGS_BUNDLE = "dialogs";

    private static bool _bundleDialogsRegistered;

    /// <summary>
    /// Loads the dialogs bundle, then calls onRegistered (also when the bundle fails, so waiting dialogs still show).
    /// </summary>
    public static void RegisterBundleDialogs(Action onRegistered)
    {
        AssetBundlesLoader.Instance.LoadAssetBundle(DIALOGS_BUNDLE, false, (bundleName, result) =>
        {
            _bundleDialogsRegistered = result;
            onRegistered?.Invoke();
        });
    }

    public static T LoadPrefab<T>(string prefabName) where T : Component
    {
        return _bundleDialogsRegistered
            ? AssetBundlesLoader.Instance.GetBundleAssetByName<T>(DIALOGS_BUNDLE, prefabName, true)
            : Resources.Load<T>(prefabName);
    }
}
