using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Loads asset bundles and hands out their assets. Bundles are engine assets that are not shipped here: a bundle
/// loads on the next frame and always succeeds, and its assets are the Resources assets of the same name (a blank
/// one when there is none). The bundle server is offline, so it lists no bundles.
/// </summary>
public class AssetBundlesLoader : MonoSingleton<AssetBundlesLoader>
{
    /// <summary>Scenes then load by name instead of from their bundle.</summary>
    public bool disableBundles;

    private readonly Dictionary<string, float> _progress = new Dictionary<string, float>();
    private readonly Dictionary<string, UnityEngine.Object> _assets = new Dictionary<string, UnityEngine.Object>();

    protected override void Init()
    {
        base.Init();
        // Loads outlive the scene that started them.
        DontDestroyOnLoad(gameObject);
    }

    public bool IsBundlesDisabled()
    {
        return disableBundles;
    }

    /// <summary>
    /// onLoaded gets the bundle name and the result; at once when the bundle is already loaded. Bundles are local
    /// here, so highPriority changes nothing.
    /// </summary>
    public void LoadAssetBundle(string bundleName, bool highPriority, Action<string, bool> onLoaded)
    {
        if (IsBundleCached(bundleName))
        {
            onLoaded?.Invoke(bundleName, true);
            return;
        }
        _progress[bundleName] = 0f;
        StartCoroutine(LoadRoutine(bundleName, onLoaded));
    }

    private IEnumerator LoadRoutine(string bundleName, Action<string, bool> onLoaded)
    {
        yield return null;
        _progress[bundleName] = 1f;
        onLoaded?.Invoke(bundleName, true);
    }

    /// <summary>
    /// 0 for a bundle never asked for, 1 once loaded.
    /// </summary>
    public float GeBundleLoadingProgress(string bundleName)
    {
        return bundleName != null && _progress.TryGetValue(bundleName, out float progress) ? progress : 0f;
    }

    /// <summary>
    /// Mean progress of every bundle asked for; 1 when none was.
    /// </summary>
    public float GetLoadingProgress()
    {
        return _progress.Count == 0 ? 1f : _progress.Values.Average();
    }

    public bool IsBundleCached(string bundleName)
    {
        return GeBundleLoadingProgress(bundleName) >= 1f;
    }

    /// <summary>
    /// An asset of a loaded bundle; null while the bundle is not loaded, unless loadBundle loads it at once.
    /// </summary>
    public T GetBundleAssetByName<T>(string bundleName, string assetName, bool loadBundle = false) where T : UnityEngine.Object
    {
        if (!IsBundleCached(bundleName))
        {
            if (!loadBundle)
            {
                return null;
            }
            _progress[bundleName] = 1f;
        }
        string key = bundleName + "/" + assetName + ":" + typeof(T).FullName;
        if (!_assets.TryGetValue(key, out UnityEngine.Object asset) || asset == null)
        {
            asset = Resources.Load<T>(assetName);
            if (asset == null && typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                asset = ScriptableObject.CreateInstance(typeof(T));
                asset.name = assetName;
            }
            else if (asset == null && typeof(T) == typeof(Sprite))
            {
                asset = Sprite.Create(null, new Rect(), Vector2.zero);
                asset.name = assetName;
            }
            _assets[key] = asset;
        }
        return (T)asset;
    }

    /// <summary>
    /// A settings asset, loading its bundle if needed. In the bundle it sits at folder/assetName.extension (folder
    /// null for the root); bundle assets are found by name here.
    /// </summary>
    public T GetSettingsAsset<T>(string bundleName, string folder, string assetName, string extension) where T : UnityEngine.Object
    {
        return GetBundleAssetByName<T>(bundleName, assetName, true);
    }

    /// <summary>
    /// The path of a scene inside its bundle: scenes keep their own names here.
    /// </summary>
    public string GetSceneBundlePath(string bundleName, string sceneName)
    {
        return sceneName;
    }

    /// <summary>
    /// The bundles on the server, with their variants; none while the server is offline.
    /// </summary>
    public List<string> GetServerBundlesNames()
    {
        return new List<string>();
    }

    /// <summary>
    /// The server's entry of a bundle; offline its size is unknown (0).
    /// </summary>
    public BundleParams GetServerBundleParams(string bundleName)
    {
        return new BundleParams();
    }
}
