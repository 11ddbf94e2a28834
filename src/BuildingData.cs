/*
 * Serializable record pairing an old building and skin name with new ones.
 */
using System;
using UnityEngine;

[Serializable]
public struct BuildingData
{
    public string OldBuildingName;
    public string OldSkinName;
    public string NewBuildingName;
    public string NewSkinName;
}
