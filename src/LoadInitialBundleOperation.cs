/// <summary>
/// Loads one initial bundle by name; a null or empty name, or a name with no task that can run,
/// completes at once.
/// </summary>
public class LoadInitialBundleOperation : GameLoadOperation
{
    private string _bundleName;

    public LoadInitialBundleOperation(string bundleName, bool doOpAsync = false)
    {
        _bundleName = bundleName;
        doAsync = doOpAsync;
    }

    public override void Do()
    {
        if (string.IsNullOrEmpty(_bundleName)) 
        {
            CompleteOperation();
            return; 
        }
        
        var taskSettings = ResourceManager.GetInitialBundlesTaskSettings();
        bool started = false;
        if (taskSettings != null)
        {
            foreach (var task in taskSettings.tasks)
            {
                // Each matching task that can run is started; with no match the operation completes
                // at once.
                if (_bundleName.Equals(task.GetBundleId()) && task.taskData.CanDoTask())
                {
                    started = true;
                    task.taskData.GetTask(_bundleName).Do(OnAssetBundleLoad);
                }
            }
        }
        if (!started)
        {
            CompleteOperation();
        }
    }

    private void OnAssetBundleLoad(BaseBundleAssetTask bundleTask, bool result)
    {
        // A failed load leaves the operation incomplete, which blocks the loader.
        if (result)
        {
            CompleteOperation();
        }
    }

    public override float GetProgress()
    {
        _currentProgress = AssetBundlesLoader.Instance.GeBundleLoadingProgress(_bundleName);
        return _currentProgress;
    }

}
