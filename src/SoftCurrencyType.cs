/// <summary>
/// The game's soft currencies: coins and the special events' currency.
/// </summary>
public enum SoftCurrencyType
{
    Coins,
    CrossCurrency
}
