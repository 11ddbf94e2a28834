/*
 * Declares payload classes for the valentine-event analytics, each naming its event through a
 * private Name constant and its keys through AnalyticsParameterName. Most end with level_id,
 * is_client_depositor and bundle_ver. VDElitePassPurchaseDto has no is_client_depositor field.
 * Classes that need both the event's own level and the main level carry level_id_event alongside
 * level_id.
 */
using Match3Engine;
using UnityEngine;

namespace SpecialEvents.Analytics
{
    [AnalyticsEventName(Name)]
    public class VDStartDto
    {
        private const string Name = "ValentineStart";
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    
    [AnalyticsEventName(Name)]
    public class VDFUEDto
    {
        private const string Name = "ValentineFUE";
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    
    [AnalyticsEventName(Name)]
    public class VDPrizeDto
    {
        private const string Name = "ValentinePrize";
        [AnalyticsParameterName("prize")]
        public string prize;
        [AnalyticsParameterName("prize_type")]
        public string prizeType;
        [AnalyticsParameterName("tier")]
        public string tier;
        /// <summary>
        /// level_id_event is sent separately from the level_id that follows it.
        /// </summary>
        [AnalyticsParameterName("level_id_event")]
        public int levelIdEvent;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    [AnalyticsEventName(Name)]
    public class VDX2ActivationDto
    {
        private const string Name = "ValentineX2Activation";
        [AnalyticsParameterName("time_till_end")]
        public int x2EndTime;
        [AnalyticsParameterName("level_id_event")]
        public int levelIdEvent;
        /// <summary>
        /// This key is camelCase, unlike the snake_case keys around it.
        /// </summary>
        [AnalyticsParameterName("sourceId")] 
        public string sourceId;
        [AnalyticsParameterName("level_id")] 
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    [AnalyticsEventName(Name)]
    public class VDElitePassShowDto
    {
        private const string Name = "ValentineBattlePassShowUp";
        
        [AnalyticsParameterName("segments")]
        public int[] segments;
        [AnalyticsParameterName("is_auto")]
        public int isAuto;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    [AnalyticsEventName(Name)]
    public class VDElitePassPurchaseDto
    {
        private const string Name = "ValentineBattlePassPurchase";
        
        [AnalyticsParameterName("segments")]
        public int[] segments;
        /// <summary>
        /// price and result are strings here, while other DTOs send prices as int.
        /// </summary>
        [AnalyticsParameterName("price")]
        public string price;
        [AnalyticsParameterName("result")]
        public string result;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }
}
