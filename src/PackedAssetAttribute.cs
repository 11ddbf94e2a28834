using UnityEngine;

/// <summary>
/// Inspector attribute with a hideName flag that defaults to false.
/// </summary>
public class PackedAssetAttribute : PropertyAttribute
{
    public bool hideName = false;

    public PackedAssetAttribute()
    {
    }

    public PackedAssetAttribute(bool hideName)
    {
        this.hideName = hideName;
    }
}
