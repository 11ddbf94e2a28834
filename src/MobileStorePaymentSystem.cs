using System.Collections.Generic;

/// <summary>
/// Mobile store purchases: a receipt the store hands over waits until the game server has
/// validated it, one receipt per ValidateNext. IapController queues the receipt of each paid
/// purchase; the offline server validates none, so receipts stay.
/// </summary>
public class MobileStorePaymentSystem
{
    public readonly Queue<string> PendingReceipts = new Queue<string>();

    public void ValidateNext()
    {
        if (PendingReceipts.Count == 0)
            return;
        string receipt = PendingReceipts.Peek();
        GameServer.Instance.Request("iap/validate", receipt, response =>
        {
            if (response != null && PendingReceipts.Count > 0 && PendingReceipts.Peek() == receipt)
                PendingReceipts.Dequeue();
        });
    }
}
