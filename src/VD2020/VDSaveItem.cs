/*
 * Persists a user's VD event progress: start and end flags, level, goal count, modificator timing
 * and value, FUE flags, elite pass ownership, and per-index states of default and elite rewards.
 * Every member is marked Required for the GameDevWare serializer, and the class carries identifier
 * 8 for subclass serialization.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

namespace VD2020
{
    [ClassIdentificator(8)]
    [TypeSerializer(typeof(SubClassSerializer<VDSaveItem>))]
    public class VDSaveItem : BaseUniversalSaveItem, IModificatorSaveData
    {
        [ExtendedDataMember("prC", null, DataMemberSerializationOptions.Required)]
        public bool isUserStartEvent;
        
        [ExtendedDataMember("lE", null, DataMemberSerializationOptions.Required)] 
        public int levelEvent;
        
        [ExtendedDataMember("mD", null, DataMemberSerializationOptions.Required)] 
        public int modDelayedDuration;
        
         [ExtendedDataMember("mV", null, DataMemberSerializationOptions.Required)]  
        public int ModificatorValue { get; set; }

        [ExtendedDataMember("gC", null, DataMemberSerializationOptions.Required)]
        public int goalCount;
        
        [ExtendedDataMember("sX2T", null, DataMemberSerializationOptions.Required)] 
        public int StartTime { get; set; }
        
        [ExtendedDataMember("eX2T", null, DataMemberSerializationOptions.Required)] 
        public int EndTime { get; set; }
        
        [ExtendedDataMember("end", null, DataMemberSerializationOptions.Required)] 
        public bool isEventEnd;

        [ExtendedDataMember("ff", null, DataMemberSerializationOptions.Required)] 
        public int FUE { get; set; }

        [ExtendedDataMember("eP", null, DataMemberSerializationOptions.Required)] 
        public bool HasElitePass { get; set; }

        
        
        /// <summary>
        /// Maps reward index to state; an index absent from either map reads as Closed.
        /// </summary>
        [ExtendedDataMember("eri", null, DataMemberSerializationOptions.Required)]
        public Dictionary<int, UIVDElementState> eliteRewardItems = new Dictionary<int, UIVDElementState>();
        
        [ExtendedDataMember("dri", null, DataMemberSerializationOptions.Required)]
        public Dictionary<int, UIVDElementState> defaultRewardItems = new Dictionary<int, UIVDElementState>();
        
        /// <summary>
        /// Inserts or overwrites, so a repeated key replaces the stored state instead of throwing
        /// as Dictionary.Add would.
        /// </summary>
        public void AddDefaultRewardItem(int key, UIVDElementState status)
        {
            if (defaultRewardItems.ContainsKey(key))
            {
                defaultRewardItems[key] = status;
            }
            else
            {
                defaultRewardItems.Add(key, status);
            }
        }

        /// <summary>
        /// Same upsert as AddDefaultRewardItem, applied to the elite map.
        /// </summary>
        public void AddEliteRewardItem(int key, UIVDElementState status)
        {
            if (eliteRewardItems.ContainsKey(key))
            {
                eliteRewardItems[key] = status;
            }
            else
            {
                eliteRewardItems.Add(key, status);
            }
        }

        /// <summary>
        /// Tells apart a stored Closed state from an index never stored, which the status getters
        /// cannot.
        /// </summary>
        public bool IsEliteRewardsHasKey(int key)
        {
            return eliteRewardItems.ContainsKey(key);
        }

        public bool IsDefaultRewardsHasKey(int key)
        {
            return defaultRewardItems.ContainsKey(key);
        }
        
        /// <summary>
        /// A missing index returns Closed rather than the enum default Received, so an untouched
        /// reward never reads as received.
        /// </summary>
        public UIVDElementState GetEliteElementStatusByIndex(int index)
        {
            return eliteRewardItems.TryGetValue(index, out var state) ? state : UIVDElementState.Closed;
        }
        
        public UIVDElementState GetDefaultElementStatusByIndex(int index)
        {
            return defaultRewardItems.TryGetValue(index, out var state) ? state : UIVDElementState.Closed;
        }

        /// <summary>
        /// Merges flags with bitwise OR, so adding never clears bits and repeats change nothing.
        /// Example: FUE 0 plus VD2020_FueLevel gives 1; adding it again keeps 1.
        /// </summary>
        public void AddFUEFlags(VDFUEFlags add)
        {
            var value = (VDFUEFlags)FUE;
            FUE = (int) (value | add);
        }
    }
}
