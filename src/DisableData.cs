/*
 * Serializable pair of a building name and a customization name.
 */
using System;

[Serializable]
public struct DisableData
{
    public string BuildingName;
    public string CustomizationName;
}
