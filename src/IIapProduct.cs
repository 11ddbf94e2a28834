/// <summary>
/// A store product as the purchase history sees it.
/// </summary>
public interface IIapProduct
{
    /// <summary>
    /// Key under which purchases of the product are counted.
    /// </summary>
    string HistoryKey { get; }

    float PriceUsd { get; }
}
