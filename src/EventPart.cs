using UnityEngine;

/// <summary>
/// A part of a special event; parts hear of the return from match-3.
/// </summary>
public abstract class EventPart : ScriptableObject
{
    public virtual void OnReturnFromMatch3()
    {
    }
}
