using UnityEngine;

/// <summary>
/// A part of a special event (a rule, a reward, a match-3 logic); SpecialEventsController finds
/// parts by type across the running events.
/// </summary>
public class EventPart : ScriptableObject
{
    public SpecialEventItem EventItem;

    /// <summary>
    /// Called once the part has its event (EventItem).
    /// </summary>
    public virtual void OnInit()
    {
    }

    /// <summary>
    /// Called for every part when the player comes back to the garden from a match-3 level.
    /// </summary>
    public virtual void OnReturnFromMatch3()
    {
    }
}
