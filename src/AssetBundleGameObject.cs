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
/// A prefab kept in a bundle whose root may hold any component.
/// </summary>
[Serializable]
public class AssetBundleGameObject : AssetBundleGameObject<Transform>
{
}
