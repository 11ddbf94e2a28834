/*
 * Payload for the last-chance purchase event. The attributes give its event name and the
 * snake_case key sent for each field, and LastChanceAnalyticsImpl fills every field.
 */
namespace SpecialEvents.Analytics
{
    [AnalyticsEventName(Name)]
    public class LastChanceOfferPurchaseDto
    {
        private const string Name = "ValentLastChancePurchase";
        [AnalyticsParameterName("segments")]
        public int[] segments;
        [AnalyticsParameterName("prize")]
        public string prize;
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
        [AnalyticsParameterName("coins_price")]
        public int price;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }
}
