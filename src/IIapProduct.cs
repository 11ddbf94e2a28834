/// <summary>
/// A store product as the purchase history sees it.
/// </summary>
public interface IIapProduct
{
    /// <summary>
    /// The key its purchases are counted under.
    /// </summary>
    string HistoryKey { get; }

    float PriceUsd { get; }
}
