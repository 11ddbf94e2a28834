using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The load rules of the bundles, shipped as the Resources asset "BundlesLoadSettings".
/// </summary>
public class BundlesLoadSettings : ScriptableObject
{
    public List<BundleLoadInfo> bundles = new List<BundleLoadInfo>();

    public List<BundleLoadInfo> GetAll()
    {
        return bundles;
    }

    /// <summary>
    /// A location bundle listed here by its name without variant.
    /// </summary>
    public bool IsGeneralLocationBundle(string bundleName)
    {
        BundleLoadInfo info = bundles.Find(x => x.BundleName == bundleName);
        return info != null && info.IsLocationBundle();
    }

    /// <summary>
    /// Bundles not listed load in the background.
    /// </summary>
    public BundleLoadInfo.LoadType GetLoadType(string bundleName, BundleLoadInfo.LoadConditions conditions)
    {
        BundleLoadInfo info = bundles.Find(x => x.BundleName == bundleName);
        return info != null ? info.GetLoadType(conditions) : BundleLoadInfo.LoadType.Background;
    }

    /// <summary>
    /// The server name of the bundle in this device's graphics variant, e.g. "garden" becomes "garden~hd".
    /// </summary>
    public string AppendVariantName(string bundleName)
    {
        switch (AppUtils.GetAssetBundleVariant())
        {
            case AssetBundlesVariant.GraphicsSD:
                return bundleName + "~sd";
            case AssetBundlesVariant.GraphicsMD:
                return bundleName + "~md";
            default:
                return bundleName + "~hd";
        }
    }
}
