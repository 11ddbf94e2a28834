using System.Collections.Generic;
using GameDevWare.Serialization;

/// <summary>
/// The special events save block (SavesData "SE"): each event's saved state as text, by event id, taken
/// from the running events before each save.
/// </summary>
[TypeSerializer(typeof(ExtendedSaveItemSerializer<SpecialEventsBlock>))]
public class SpecialEventsBlock
{
    [ExtendedDataMember("d")]
    public Dictionary<string, string> Data;

    public void UpdateBlock()
    {
        if (Data == null)
        {
            Data = new Dictionary<string, string>();
        }
        if (GameController.HasInstance && GameController.Instance.SpecialEvents != null)
        {
            GameController.Instance.SpecialEvents.UpdateData(Data);
        }
    }
}
