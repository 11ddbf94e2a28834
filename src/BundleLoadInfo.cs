using System;

/// <summary>
/// When one bundle loads: at start (Initial) or later (Background), decided by the scene and location being loaded.
/// </summary>
[Serializable]
public class BundleLoadInfo
{
    public enum BundleType
    {
        General,
        Location
    }

    public enum LoadType
    {
        Initial,
        Background
    }

    /// <summary>
    /// The scene and location the game is about to show.
    /// </summary>
    public class LoadConditions
    {
        public int locationIndex;
        public string SceneName;
    }

    public string BundleName;
    public BundleType bundleType;
    /// <summary>Needed by every scene, not only by SceneName.</summary>
    public bool IsCrossSceneBundle;
    public string SceneName;
    /// <summary>Locations below this index do not need the bundle at start.</summary>
    public int locationIndex;

    public bool IsLocationBundle()
    {
        return bundleType == BundleType.Location;
    }

    /// <summary>
    /// Initial when the bundle belongs to the scene (or to every scene) and the location has reached its index.
    /// </summary>
    public LoadType GetLoadType(LoadConditions conditions)
    {
        bool sceneMatches = IsCrossSceneBundle || SceneName == conditions.SceneName;
        return sceneMatches && conditions.locationIndex >= locationIndex ? LoadType.Initial : LoadType.Background;
    }
}
