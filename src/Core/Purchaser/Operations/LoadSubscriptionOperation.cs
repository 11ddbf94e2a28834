using RSG;

namespace Core.Purchaser.Operations
{
    /// <summary>
    /// Reads the subscription status again from the store (through the game server, which checks
    /// the receipts). With no answer the player stays unsubscribed; the operation resolves either
    /// way.
    /// </summary>
    public class LoadSubscriptionOperation
    {
        public PromiseState CurState { get; private set; }

        public void Do()
        {
            CurState = PromiseState.Pending;
            GameServer.Instance.Request("subscription", null, response =>
            {
                SubscriptionMainManager.Instance.OnStatusLoaded();
                CurState = PromiseState.Resolved;
            });
        }
    }
}
