/*
 * A trigger offer event that shows a last-chance gold offer dialog and remembers which offer from
 * its data it is showing. The current offer id is saved and restored through the
 * MultiOfferCurrentPackIndex save key. GetCurrentOffer resolves that id back to an offer, falling
 * back to the first available one when no offer has that id. The event counts as available only
 * while such an offer exists, all its products are available and at least one is unconsumed.
 * Starting the event opens the dialog automatically and clicking the icon opens it manually; each
 * opening wires a view builder and controller to the dialog and reports the shown prizes to
 * analytics.
 */
namespace Christmas2019
{
    using System.Linq;
    using GoldOffers;
    using TriggerOffers;
    using UnityEngine;

    [CreateAssetMenu(fileName = "LastChanceEventItem", menuName = "SpecialEvent/Christmas2019/LastChanceEventItem")]
    public class LastChanceEventItem : TriggerOfferEvent<GoldOfferEventDto>
    {
        [SerializeField]
        private GoldOfferViewProviderContext _goldOfferViewContext;

        private int _currentOfferId;

        public override void OnIconClick()
        {
            var offerCandidate = GetCurrentOffer();
            // Pins the resolved offer, so later saves store its id even when it came from the
            // fallback.
            _currentOfferId = offerCandidate.Id;
            ShowOfferDialog(offerCandidate, false);
        }

        public override bool IsAvailable()
        {
            if(base.IsAvailable())
            {
                var offerCandidate = GetCurrentOffer();
                // All products must be available and at least one unconsumed; an offer whose
                // products are all consumed is not offered.
                return offerCandidate != null && offerCandidate.AllProducts.All(x => x.Available()) &&
                       offerCandidate.AllProducts.Any(x => !x.IsConsumed());
            }

            return false;
        }

        public override void ApplyData(SpecialEventSaveItem eventItem)
        {
            base.ApplyData(eventItem);
            // Restores the id written by UpdateData under the same key.
            _currentOfferId = eventItem.GetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex);
        }

        public override void UpdateData(SpecialEventSaveItem eventItem)
        {
            base.UpdateData(eventItem);
            eventItem.SetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex, _currentOfferId);
        }

        private GoldOffer GetCurrentOffer()
        {
            GoldOffer result = null;

            if(Data != null)
            {
                // Prefers the offer whose id matches the stored one, so a restored event keeps
                // showing the same offer.
                result = Data.Offers.FirstOrDefault(x => _currentOfferId == x.Id);

                if(result == null)
                {
                    // Fallback when the stored id matches no offer: the first offer whose
                    // Available() returns true, or null if there is none.
                    result = Data.Offers.FirstOrDefault(x => x.Available());
                }
            }
            
            
            
            return result;
        }
        
        private void ShowOfferDialog(GoldOffer offer, bool auto)
        {
            // Converted to 1 or 0 for both the dialog open parameter and the analytics call.
            var autoOpen = auto ? 1 : 0;

            ManagerLocator.Get<IDialogManager>().OpenInQueue<LastChanceOfferDialog>(offer.ViewAsset, null, this, autoOpen);
            // Looks up the dialog by the same view asset name that was just queued, so the builder
            // and controller target that view.
            var lastChanceOfferDialogView = ManagerLocator.Get<IDialogManager>().GetDialog<LastChanceOfferDialog>(offer.ViewAsset);

            IGoldOfferViewBuilder viewBuilder = new LastChanceViewBuilder(offer, lastChanceOfferDialogView, _goldOfferViewContext);

            var controller = new GoldOfferController(offer, lastChanceOfferDialogView, this, viewBuilder);
            controller.ShowView();
            
            var prizeShowed = string.Empty;
            var products = offer.AllProducts.FindAll(x => !x.IsConsumed());

            for(var i = 0; i < products.Count; i++)
            {
                // Builds a comma-terminated list: products A and B give "A,B,", and no unconsumed
                // products give an empty string.
                prizeShowed += products[i].Name + ",";
            }
            
            EventManager.Instance.Call<Christmas2019.Analytics.IChristmasAnalytics>(x =>
                                                                                     x.OnLastChanceOfferShowUp(
                                                                                         prizeShowed, GetSecondsLeft(),
                                                                                         autoOpen));
        }

        protected override void OnStartEvent()
        {
            base.OnStartEvent();

            var offerCandidate = GetCurrentOffer();
            _currentOfferId = offerCandidate.Id;
            // Passes auto = true, so both the dialog and analytics receive autoOpen = 1.
            ShowOfferDialog(offerCandidate, true);
        }
    }
}
