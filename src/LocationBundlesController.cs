using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Quests;
using UnityEngine;

/// <summary>
/// Loads the current location's bundle into the scene under LocationAssetsHolder (its "Locations"
/// object with the buildings), then reads the buildings config.
/// </summary>
public class LocationBundlesController
{
    public const string BUNDLE_FORMAT = "location_{0}";

    public const string LOCATION_ASSET = "Locations";

    private readonly Dictionary<string, GameObject> _loaded = new Dictionary<string, GameObject>();

    /// <summary>
    /// A bundle already in the scene is not loaded again; one whose objects were destroyed with
    /// their scene is. onLoaded gets whether the buildings config was read.
    /// </summary>
    public void LoadAssetsToScene(Action onStartLoad, Action<bool> onLoaded)
    {
        if (onStartLoad != null)
        {
            onStartLoad();
        }
        foreach (string gone in _loaded.Where(x => x.Value == null).Select(x => x.Key).ToList())
        {
            _loaded.Remove(gone);
        }
        string bundle = GetCurrentBundleName();
        if (_loaded.ContainsKey(bundle))
        {
            onLoaded(GameController.Instance.Locations.ReadConfig(Resources.Load<TextAsset>(LocationController.CONFIG_PATH)));
            return;
        }
        MonoSingleton<AssetBundlesLoader>.Instance.LoadAssetBundle(bundle, true, (bundleName, result) =>
        {
            BuildingGameObjectsContainer asset = result ? MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<BuildingGameObjectsContainer>(bundle, LOCATION_ASSET) : null;
            if (asset != null)
            {
                GameObject location = UnityEngine.Object.Instantiate(asset.gameObject, LocationAssetsHolder.Instance.transform);
                location.name = LOCATION_ASSET;
                _loaded.Add(bundle, location);
            }
            onLoaded(GameController.Instance.Locations.ReadConfig(Resources.Load<TextAsset>(LocationController.CONFIG_PATH)));
        });
    }

    public IEnumerable<LocationController.LoadedBundle> GetLoadedBundlesByLocationIndex()
    {
        string bundle = GetCurrentBundleName();
        return _loaded.Keys.Where(x => x == bundle).Select(x => new LocationController.LoadedBundle { bundleName = x });
    }

    public void UnloadAssetsFromScene()
    {
        foreach (GameObject location in _loaded.Values)
        {
            if (location != null)
            {
                UnityEngine.Object.Destroy(location);
            }
        }
        _loaded.Clear();
    }

    private static string GetCurrentBundleName()
    {
        return string.Format(BUNDLE_FORMAT, QuestSystem.Instance.GetCurrentChapter().LocationIndex);
    }
}
