/// <summary>
/// EventManager handler told of each purchase once IAPHistory has recorded and saved it.
/// </summary>
public interface IIapEventHandler
{
    void OnNewPurchaseProcessed(IIapProduct product, SourceParameters sourceParams, int totalDepositsCount, float totalSpentValue);
}
