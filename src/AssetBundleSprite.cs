using System;
using UnityEngine;

/// <summary>
/// A sprite kept in a bundle, named by bundle and asset.
/// </summary>
[Serializable]
public class AssetBundleSprite
{
    public string bundleName;
    public string assetName;

    public Sprite GetSource()
    {
        return AssetBundlesLoader.Instance.GetBundleAssetByName<Sprite>(bundleName, assetName, true);
    }
}
