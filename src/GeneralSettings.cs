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

    public Environment environment;
}
