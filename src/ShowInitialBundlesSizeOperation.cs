/*
 * Load step whose Do completes at once, with TryShowPopup holding the download-size check. That
 * coroutine waits for Unity's Caching, then gathers server BundleParams by name for the initial
 * bundle tasks that can run and for the location bundles that the saved scene and location need at
 * startup. It then sums the megabytes of those bundles not yet cached. A positive total opens a
 * native dialog stating the size, whose first button completes the step; a zero total completes
 * the step directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MainNative;
using UnityEngine;


public class ShowInitialBundlesSizeOperation : GameLoadOperation
{
    private Dictionary<string, BundleParams> _params = new Dictionary<string, BundleParams>();

    public ShowInitialBundlesSizeOperation()
    {
    }

    public override void Do()
    {
        CompleteOperation();
    }

    private IEnumerator TryShowPopup()
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        var initialBundlesTasks = ResourceManager.GetInitialBundlesTaskSettings();
        if (initialBundlesTasks != null)
        {
            for (int i = 0; i < initialBundlesTasks.tasks.Length; i++)
            {
                var task = initialBundlesTasks.tasks[i];
                // ContainsKey guards Add, which would throw on a bundle name that is already
                // collected.
                if (task.taskData.CanDoTask() && !_params.ContainsKey(task.GetBundleId()))
                {
                    _params.Add(task.GetBundleId(), AssetBundlesLoader.Instance.GetServerBundleParams(task.GetBundleId()));
                }
            }
        }

        var currentLocationIndex = GetLocationIndex();        
        var loadSettings = ResourceManager.GetBundlesLoadSettings();
        // Each bundle's load type is judged against the saved location index and last scene.
        var loadContidions = new BundleLoadInfo.LoadConditions { locationIndex = currentLocationIndex };

        var save = GlobalStorageController.Instance.LocalStorage.GetLocalSaves();
        if (save != null)
        {
            loadContidions.SceneName = save.LastScene;
        }
        else
        {
            // With no save, the garden scene is assumed, which pairs with the location index 1
            // that GetLocationIndex returns.
            loadContidions.SceneName = "GardenScene";
        }
        
        var bundles_prefix = GetLocationBundlesPrefix();
        
        var loadingList = new List<string>();
        foreach (var loadInfo in loadSettings.GetAll())
        {
            if(loadInfo.IsLocationBundle() && loadInfo.GetLoadType(loadContidions) == BundleLoadInfo.LoadType.Initial)
            {
                // Cross-scene bundles bypass the scene-prefix filter below; other bundles are
                // queued in loadingList for it.
                if (loadInfo.IsCrossSceneBundle)
                {
                    if(!_params.ContainsKey(loadInfo.BundleName))
                    {
                        _params.Add(loadInfo.BundleName, AssetBundlesLoader.Instance.GetServerBundleParams(loadInfo.BundleName));
                    }
                }
                else
                {
                    loadingList.Add(loadInfo.BundleName);       
                }
            }
        }
        
        
        // Server names are reduced to their form without a variant and deduplicated, keeping only
        // general location bundles.
        var bundlesNames = AssetBundlesLoader.Instance.GetServerBundlesNames()
                                            .Select(BundlesUtils.RemoveBundleVariant).Distinct()
                                            .Where(x => loadSettings.IsGeneralLocationBundle(x));
        
        foreach (var reducedName in bundlesNames)
        {
            if (loadSettings.GetLoadType(reducedName, loadContidions) == BundleLoadInfo.LoadType.Initial)
            {
                var variantName = loadSettings.AppendVariantName(reducedName);
                // A reduced name counts only if the server holds its variant under the current
                // settings.
                if (!AssetBundlesLoader.Instance.GetServerBundlesNames().Contains(variantName))
                {
                    continue;
                }

                loadingList.Add(reducedName);
            }
        }

        for (int i = 0; i < loadingList.Count; i++)
        {
            var bundleName = loadingList[i];

            // Without a prefix, island_ bundles are dropped; with the prefix island_, only names
            // containing it stay, so island_trees is kept and garden_trees is dropped.
            if(string.IsNullOrEmpty(bundles_prefix) && bundleName.Contains("island_"))
                continue;
            if(!string.IsNullOrEmpty(bundles_prefix) && !bundleName.Contains(bundles_prefix))
                continue;
                
            if(!_params.ContainsKey(bundleName))
            {
                _params.Add(bundleName, AssetBundlesLoader.Instance.GetServerBundleParams(bundleName));
            }
        }

        float size = 0;
        foreach (var bundle in _params)
        {
            // Only uncached bundles add to the download size.
            if (!AssetBundlesLoader.Instance.IsBundleCached(bundle.Key))
            {
                size += bundle.Value.GetFileSizeInMegaBytes();
            }
        }
        
        Debug.LogFormat("Content to downlad: {0}", size);
        
        if (size > 0)
        {
            // The size uses float's default ToString format, so 12.5 becomes "12.5".
            ShowPopup(size.ToString());
        }
        else
        {
            CompleteOperation();
        }
    }

    /// <summary>
    /// No save gives 1, GardenScene reads QB.LocationIndex, Island reads IQB.LocationIndex, and any
    /// other scene gives 0.
    /// </summary>
    private int GetLocationIndex()
    {
        var save = GlobalStorageController.Instance.LocalStorage.GetLocalSaves();
        int locationSave = 0;
        if (save == null)
        {
            locationSave = 1;
        }
        else
        {
            if (save.LastScene == "GardenScene")
            {
                locationSave = save.QB.LocationIndex;
            }
            else if(save.LastScene == "Island")
            {
                locationSave = save.IQB.LocationIndex;
            } 
        }

        return locationSave;
    }
    
    /// <summary>
    /// Island maps to the prefix island_; every other case, including no save, maps to an empty
    /// prefix.
    /// </summary>
    private string GetLocationBundlesPrefix()
    {
        var save = GlobalStorageController.Instance.LocalStorage.GetLocalSaves();

         string bundles_prefix = string.Empty;
         if (save == null)
         {
             bundles_prefix = string.Empty;
         }
         else
         {
             if (save.LastScene == "GardenScene")
             {
                 bundles_prefix = string.Empty;
             }
             else if (save.LastScene == "Island")
             {
                 bundles_prefix = "island_";
             } 
         }
         
         return bundles_prefix;
    }

    private void ShowPopup(string size)
    {
        var title = Language.Get("DownloadableContentInfo.Title", LanguageTables.Predefined);
        var body = string.Format(Language.Get("DownloadableContentInfo.BodyInitial", LanguageTables.Predefined), size);
        var buttonText = Language.Get("DownloadableContentInfo.ButtonYes", LanguageTables.Predefined);
        MainNativeController.ShowDialog(title, body, buttonText, null, (x) => {
            
            // Button index 0 completes the step; index 1 leaves it pending.
            switch(x)
            {
                case 0:
                        CompleteOperation();
                    break;
                case 1:
                    break;
            }
        });
    }
}
