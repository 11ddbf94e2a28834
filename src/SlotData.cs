using System;
using System.Collections.Generic;
using Match3Engine;

/// <summary>
/// One slot of the level data: its cell, gravity side (below 1 means the default), whether new
/// chips are born there, and the element data placed on it. A level may give what stands on the
/// slot in the editor's cell form instead (cell), turned into element data when it is read.
/// </summary>
[Serializable]
public class SlotData
{
    public int x;
    public int y;
    public int gravitySide;
    public bool birth;
    public List<BaseElementData> elements = new List<BaseElementData>();
    public Match3Level.CellData cell;

    public T GetElementData<T>() where T : BaseElementData
    {
        return elements.Find(e => e is T) as T;
    }

    public bool ContainsElementData<T>() where T : BaseElementData
    {
        return elements.Exists(e => e is T);
    }

    /// <summary>
    /// Whether an element data is a T; hasMistake tells of an empty entry (a lost asset) in the list.
    /// </summary>
    public bool ContainsElementDataWithMistakeChecking<T>(out bool hasMistake) where T : BaseElementData
    {
        hasMistake = elements.Exists(e => e == null);
        return elements.Exists(e => e is T);
    }

    /// <summary>
    /// The first non-zero generation id of the elements (one-based colour, -1 for no chip); 0
    /// means a random berry.
    /// </summary>
    public int GetChipGenerationId()
    {
        foreach (BaseElementData element in elements)
        {
            int id = element.GetChipGenerationId();
            if (id != 0)
            {
                return id;
            }
        }
        return 0;
    }

    public void GenerateElements(Slot slot)
    {
        foreach (BaseElementData element in elements)
        {
            element.GenerateNewElement(slot);
        }
    }
}
