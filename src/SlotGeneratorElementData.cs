using Match3Engine;
using Match3Engine.Core;
using UnityEngine;

/// <summary>
/// Makes the slot a birth point: it gets a SlotGenerator (once) that drops new chips in.
/// </summary>
public class SlotGeneratorElementData : BaseElementData
{
    public override MonoBehaviour GenerateNewElement(Element parentElement)
    {
        Slot slot = (Slot)parentElement;
        slot.hasBirthPoint = true;
        SlotGenerator generator = slot.GetComponent<SlotGenerator>();
        return generator != null ? generator : slot.gameObject.AddComponent<SlotGenerator>();
    }
}
