/// <summary>
/// Makes an event a match-3 event: the mode and promo key its levels are played and saved under.
/// </summary>
public class LevelEventPart : EventPart
{
    public AdditionalMatch3Data match3Data = new AdditionalMatch3Data();
}
