/// <summary>
/// The values a special event keeps in its save item.
/// </summary>
public enum SpecialEventSaveKey
{
    Started,
    MultiOfferCurrentPackIndex
}
