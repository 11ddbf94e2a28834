using System.Collections.Generic;

/// <summary>
/// One special event's saved state: numbers by key, kept as text in SpecialEventsBlock under the event's id.
/// </summary>
public class SpecialEventSaveItem
{
    public Dictionary<SpecialEventSaveKey, int> Values = new Dictionary<SpecialEventSaveKey, int>();

    /// <summary>
    /// 0 when the key was never set.
    /// </summary>
    public int GetValue(SpecialEventSaveKey key)
    {
        int value;
        return Values.TryGetValue(key, out value) ? value : 0;
    }

    public void SetValue(SpecialEventSaveKey key, int value)
    {
        Values[key] = value;
    }
}
