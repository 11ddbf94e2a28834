using System;

/// <summary>
/// Loads one bundle and reports the task and the result when done.
/// </summary>
public class BaseBundleAssetTask
{
    public string BundleName { get; private set; }

    public BaseBundleAssetTask(string bundleName)
    {
        BundleName = bundleName;
    }

    public void Do(Action<BaseBundleAssetTask, bool> onDone)
    {
        AssetBundlesLoader.Instance.LoadAssetBundle(BundleName, true, (bundleName, result) => onDone(this, result));
    }
}
