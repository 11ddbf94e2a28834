using UnityEngine;

/// <summary>
/// Build-wide switches, shipped as the Resources asset "GeneralSettings".
/// </summary>
public class GeneralSettings : ScriptableObject
{
    public enum Environment
    {
        Development,
        Staging,
        Production
    }

    /// <summary>
    /// How the asset bundle variant is chosen: from the device, or forced to one quality.
    /// </summary>
    public enum GraphicsQuality
    {
        ByScreenSize,
        ForceSD,
        ForceMD,
        ForceHD
    }

    public Environment environment;
    public bool DebugMode;
    public bool CheatMode;
    public bool QACheatMode;
    public GraphicsQuality graphicsQuality;
    public string androidVersionCode;
    public int MajorBundleVersionInt;

    /// <summary>
    /// The build number shown beside the app version: the Android version code.
    /// </summary>
    public string GetBuildNumber()
    {
        return androidVersionCode;
    }
}
