namespace Core.Purchaser.Operations
{
    public class LoadSubscriptionOperation
    {
    }
}
