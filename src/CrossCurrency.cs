/// <summary>
/// The game's currencies, saved as int ids.
/// </summary>
public enum CrossCurrency
{
    Coins
}
