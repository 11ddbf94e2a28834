using System;
using UnityEngine;

/// <summary>
/// The bundles loaded at start, one task each, shipped as the Resources asset "InitialBundlesTaskSettings".
/// </summary>
public class InitialBundlesTaskSettings : ScriptableObject
{
    [Serializable]
    public class TaskData
    {
        /// <summary>Switched off tasks are skipped.</summary>
        public bool enabled = true;

        public bool CanDoTask()
        {
            return enabled;
        }

        public BaseBundleAssetTask GetTask(string bundleName)
        {
            return new BaseBundleAssetTask(bundleName);
        }
    }

    [Serializable]
    public class InitialBundleTask
    {
        public string bundleId;
        public TaskData taskData = new TaskData();

        public string GetBundleId()
        {
            return bundleId;
        }
    }

    public InitialBundleTask[] tasks = new InitialBundleTask[0];
}
