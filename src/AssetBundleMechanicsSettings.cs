using System;
using Match3Engine;

/// <summary>
/// Mechanics settings kept in a bundle, named by bundle and asset; none when no asset is named.
/// </summary>
[Serializable]
public class AssetBundleMechanicsSettings
{
    public string bundleName;
    public string assetName;

    public MechanicsSettings GetSource()
    {
        return string.IsNullOrEmpty(assetName) ? null : AssetBundlesLoader.Instance.GetBundleAssetByName<MechanicsSettings>(bundleName, assetName, true);
    }
}
