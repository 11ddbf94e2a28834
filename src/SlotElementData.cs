using Match3Engine;
using Match3Engine.Core;
using UnityEngine;

/// <summary>
/// Slot settings: the gravity side and whether chips may slide in diagonally from either side.
/// FieldManager reads them while it builds the slot.
/// </summary>
public class SlotElementData : BaseElementData
{
    public int gravitySide;
    public bool blockLeftSideGravity;
    public bool blockRightSideGravity;

    public override MonoBehaviour GenerateNewElement(Element parentElement)
    {
        return null;
    }
}
