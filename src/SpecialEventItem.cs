using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One special event: the time it runs and the parts that carry its rules. An asset whose fields come from the
/// event data (SpecialEventsController); its state is kept in a SpecialEventSaveItem.
/// </summary>
public class SpecialEventItem : ScriptableObject
{
    public readonly List<EventPart> Parts = new List<EventPart>();

    public string Id;

    /// <summary>
    /// Unix seconds; the event runs from StartTime up to, not including, EndTime.
    /// </summary>
    public int StartTime;
    public int EndTime;

    /// <summary>
    /// Set once the player has seen the event's introduction.
    /// </summary>
    public bool FueCompleted;

    private bool _started;

    public virtual bool IsAvailable()
    {
        int now = DateTimeUtils.GetCurrentTime();
        return now >= StartTime && now < EndTime;
    }

    public bool IsFueCompleted()
    {
        return FueCompleted;
    }

    public int GetSecondsLeft()
    {
        return Mathf.Max(0, EndTime - DateTimeUtils.GetCurrentTime());
    }

    /// <summary>
    /// The event's icon was pressed; an event with no window of its own does nothing.
    /// </summary>
    public virtual void OnIconClick()
    {
    }

    /// <summary>
    /// The event's own data (the "data" of its entry, JSON); an event with none ignores it.
    /// </summary>
    public virtual void ReadData(string data)
    {
    }

    public virtual void ApplyData(SpecialEventSaveItem eventItem)
    {
        _started = eventItem.GetValue(SpecialEventSaveKey.Started) == 1;
    }

    public virtual void UpdateData(SpecialEventSaveItem eventItem)
    {
        eventItem.SetValue(SpecialEventSaveKey.Started, _started ? 1 : 0);
    }

    /// <summary>
    /// Starts the event the first time it is available; a started event stays started in the save.
    /// </summary>
    public void TryStart()
    {
        if (!_started && IsAvailable())
        {
            OnStartEvent();
        }
    }

    protected virtual void OnStartEvent()
    {
        _started = true;
    }
}
