// Stand-in for Unity IAP's SubscriptionInfo: a product's subscription details, read from the billing stand-in's receipt (its subscriptions run a month).
using System;

namespace UnityEngine.Purchasing
{
    public enum Result
    {
        True,
        False
    }

    public class SubscriptionInfo
    {
        private readonly string m_ProductId;
        private readonly DateTime m_PurchaseDate;
        private readonly DateTime m_ExpireDate;

        /// <summary>A product never bought has no subscription: not subscribed, its dates unset.</summary>
        public SubscriptionInfo(string productId)
        {
            m_ProductId = productId;
            if (productId != null && Billing.receipts.TryGetValue(productId, out m_PurchaseDate)) m_ExpireDate = m_PurchaseDate.AddMonths(1);
        }

        public string getProductId() { return m_ProductId; }
        public DateTime getPurchaseDate() { return m_PurchaseDate; }
        public DateTime getExpireDate() { return m_ExpireDate; }
        public Result isSubscribed() { return DateTime.UtcNow < m_ExpireDate ? Result.True : Result.False; }
        public Result isExpired() { return m_ExpireDate != default(DateTime) && DateTime.UtcNow >= m_ExpireDate ? Result.True : Result.False; }
        public Result isAutoRenewing() { return isSubscribed(); }
        public TimeSpan getRemainingTime() { return isSubscribed() == Result.True ? m_ExpireDate - DateTime.UtcNow : TimeSpan.Zero; }
        public Result isIntroductoryPricePeriod() { return Result.False; }
        public string getIntroductoryPrice() { return "not available"; }
        public TimeSpan getIntroductoryPricePeriod() { return TimeSpan.Zero; }
        public long getIntroductoryPricePeriodCycles() { return 0; }
    }
}
