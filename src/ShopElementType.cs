/// <summary>
/// The kinds of shop lots.
/// </summary>
public enum ShopElementType
{
    Unknown,
    CharacterSkin,
    Pet,
    Building
}
