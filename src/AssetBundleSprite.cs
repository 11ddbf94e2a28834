using System;
using UnityEngine;

/// <summary>
/// A sprite kept in a bundle (art: none here, so it reads null).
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
