/*
 * Payload for the last-chance show-up event. isAuto is 1 when LastChanceEventItem opens the offer
 * on its own and 0 when the icon is clicked.
 */
namespace SpecialEvents.Analytics
{
    [AnalyticsEventName(Name)]
    public class LastChanceOfferShowUpDto
    {
        private const string Name = "ValentLastChanceShowUp";
        [AnalyticsParameterName("segments")]
        public int[] segments;
        [AnalyticsParameterName("prize_showed")]
        public string prizeShowed;
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
        [AnalyticsParameterName("is_auto")]
        public int isAuto;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }
}
