using System.Collections.Generic;

/// <summary>
/// The saved values of one event, by key; a value never set reads 0.
/// </summary>
public class SpecialEventSaveItem
{
    public Dictionary<string, int> Values = new Dictionary<string, int>();

    public int GetValue(SpecialEventSaveKey key)
    {
        Values.TryGetValue(key.ToString(), out int value);
        return value;
    }

    public void SetValue(SpecialEventSaveKey key, int value)
    {
        Values[key.ToString()] = value;
    }
}
