/*
 * Trigger-offer event holding modificator data; on start it activates that modificator on the
 * event named in its data, and it is available only together with its paired VD event.
 */
using TriggerOffers;
using UnityEngine;

namespace VD2020
{
    [CreateAssetMenu(menuName = "SpecialEvent/VD2020/VDX2EventItem")]
    public class VDModificatorEventItem : TriggerOfferEvent<ModificatorDTO>
    {
        [SerializeField] 
        private string _pairEventId;
        
        protected override void OnStartEvent()
        {
            base.OnStartEvent();
            
            // A zero or negative duration starts the offer without activating anything.
            if(Data.modDuration <= 0)
                return;
            
            // Only a target that implements IModicatorHandler is activated; any other lookup
            // result is skipped.
            var modificatorHandler = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(Data.eventId) as IModicatorHandler;
            modificatorHandler?.ActivateModificator(Data, "weakdaysX2");
                    
        }

        public override bool IsAvailable()
        {
            // If the pair event is missing or not a VDEventItem, only the base availability
            // applies.
            var pairEvent = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(_pairEventId) as VDEventItem;
            if (pairEvent != null)
            {
                bool vdIsAvailable = pairEvent.IsAvailable() && pairEvent.IsUserStartEvent();
                return base.IsAvailable() && vdIsAvailable;
            }
            return base.IsAvailable();
        }
    }
    
}
