/*
 * Inspector attribute carrying an optional hideName flag.
 */
using UnityEngine;

public class ExpandedAttribute : PropertyAttribute
{
    public bool hideName;

    public ExpandedAttribute()
    {
    }

    public ExpandedAttribute(bool hideName)
    {
        this.hideName = hideName;
    }
}
