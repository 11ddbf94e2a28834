using System.Collections.Generic;

/// <summary>
/// One special event: the time it runs and the parts that carry its rules.
/// </summary>
public class SpecialEventItem
{
    public readonly List<EventPart> Parts = new List<EventPart>();

    /// <summary>
    /// Unix seconds; the event runs from StartTime up to, not including, EndTime.
    /// </summary>
    public int StartTime;
    public int EndTime;

    /// <summary>
    /// Set once the player has seen the event's introduction.
    /// </summary>
    public bool FueCompleted;

    public bool IsAvailable()
    {
        int now = DateTimeUtils.GetCurrentTime();
        return now >= StartTime && now < EndTime;
    }

    public bool IsFueCompleted()
    {
        return FueCompleted;
    }
}
