/// <summary>
/// Told through EventManager after a purchase is recorded and saved.
/// </summary>
public interface IIapEventHandler
{
    void OnNewPurchaseProcessed(IIapProduct product, SourceParameters sourceParams, int depositsCount, float totalMoneySpent);
}
