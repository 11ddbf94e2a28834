using UnityEngine;

/// <summary>
/// The settings assets, each loaded once from Resources.
/// </summary>
public static class ResourceManager
{
    private static GeneralSettings _generalSettings;

    public static GeneralSettings GetGeneralSettings()
    {
        if (_generalSettings == null)
        {
            _generalSettings = Resources.Load<GeneralSettings>("GeneralSettings");
        }
        return _generalSettings;
    }
}
