/// <summary>
/// The values an event keeps in its save (SpecialEventSaveItem).
/// </summary>
public enum SpecialEventSaveKey
{
    Started,
    UserStarted,
    FueCompleted,
    MultiOfferCurrentPackIndex,
    Points,
    ModificatorEndTime
}
