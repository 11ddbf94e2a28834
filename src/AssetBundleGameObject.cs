using System;
using UnityEngine;

/// <summary>
/// A prefab kept in a bundle, named by bundle and asset; T is the component its root holds.
/// </summary>
[Serializable]
public class AssetBundleGameObject<T> where T : Component
{
    public string bundleName;
    public string assetName;

    public GameObject GetSource()
    {
        T source = AssetBundlesLoader.Instance.GetBundleAssetByName<T>(bundleName, assetName, true);
        return source != null ? source.gameObject : null;
    }
}

/// <summary>
/// A prefab kept in a bundle, of any kind (reward items, fly effects).
/// </summary>
[Serializable]
public class AssetBundleGameObject
{
    public string bundleName;
    public string assetName;

    public GameObject GetSource()
    {
        return AssetBundlesLoader.Instance.GetBundleAssetByName<GameObject>(bundleName, assetName, true);
    }
}
