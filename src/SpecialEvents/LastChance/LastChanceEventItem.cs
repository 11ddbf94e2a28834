/*
 * Drives a triggered gold-offer event that shows one GoldOffer at a time. The chosen offer's id
 * lives in _currentOfferId, which is saved and loaded through the MultiOfferCurrentPackIndex key.
 * GetCurrentOffer resolves that id and otherwise falls back to the first available offer.
 * ShowOfferDialog queues the dialog and builds its view through LastChanceViewBuilder and
 * GoldOfferController. It then reports the show-up with a list of unconsumed product names. When
 * the event starts, the offer opens by itself, going through a redirect dialog if the current
 * scene is not GardenScene.
 */
using System.Linq;
using GoldOffers;
using TriggerOffers;
using UnityEngine;

namespace SpecialEvents.LastChance
{
    [CreateAssetMenu(fileName = "LastChanceEventItem",
        menuName = "SpecialEvent/LastChance/LastChanceEventItem")]
    public class LastChanceEventItem : TriggerOfferEvent<GoldOfferEventDto>
    {
        [SerializeField] private GoldOfferViewProviderContext _goldOfferViewContext;
        
        private int _currentOfferId;

        public override void OnIconClick()
        {
            GoldOffer offer = GetCurrentOffer();
            // Stores the resolved id so later saves and opens stick to this offer, even if the
            // fallback picked it.
            _currentOfferId = offer.Id;
            
            ShowOfferDialog(offer, false);
        }

        public override bool IsAvailable()
        {
            if (base.IsAvailable())
            {
                GoldOffer currentOffer = GetCurrentOffer();
                // The offer counts as available only when the base check passes, an offer
                // resolves, every product is Available(), and at least one product is not
                // consumed. Once all products are consumed, this returns false.
                return currentOffer != null &&
                       currentOffer.AllProducts.All(x => x.Available()) &&
                       currentOffer.AllProducts.Any(x => !x.IsConsumed());
            }

            return false;
        }

        public override void ApplyData(SpecialEventSaveItem eventItem)
        {
            base.ApplyData(eventItem);
            // The key is named for a pack index, but here it stores an offer id.
            _currentOfferId = eventItem.GetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex);
        }

        public override void UpdateData(SpecialEventSaveItem eventItem)
        {
            base.UpdateData(eventItem);
            eventItem.SetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex, _currentOfferId);
        }

        private GoldOffer GetCurrentOffer()
        {
            GoldOffer currentOffer = null;

            if (Data != null)
            {
                // For example, if saved id 5 is not among Data.Offers, the first offer whose
                // Available() is true is used. If there is none, the result is null.
                currentOffer = Data.Offers.FirstOrDefault(x => _currentOfferId == x.Id);

                if (currentOffer == null)
                {
                    currentOffer = Data.Offers.FirstOrDefault(x => x.Available());
                }
            }

            return currentOffer;
        }

        private void ShowOfferDialog(GoldOffer offer, bool auto)
        {
            int autoOpen = auto ? 1 : 0;
            // The dialog is queued and then fetched by the same ViewAsset key, so the view builder
            // and controller attach to that instance. autoOpen is passed as an open parameter.
            ManagerLocator.Get<IDialogManager>().OpenInQueue<LastChanceOfferDialog>(offer.ViewAsset, null, this, autoOpen);
            LastChanceOfferDialog dialog = ManagerLocator.Get<IDialogManager>().GetDialog<LastChanceOfferDialog>(offer.ViewAsset);

            
            LastChanceViewBuilder viewBuilder = new LastChanceViewBuilder(offer, dialog, _goldOfferViewContext);
            GoldOfferController offerController = new GoldOfferController(offer, dialog, this, viewBuilder);

            offerController.ShowView();

            string prizeShowed = string.Empty;
            // The list is filtered the same way as in LastChanceViewBuilder.Construct, so the
            // report matches the products actually shown.
            var products = offer.AllProducts.FindAll(x => !x.IsConsumed());

            for (int i = 0; i < products.Count; i++)
            {
                // Products "A" and "B" give "A,B,", and the trailing comma is kept.
                prizeShowed += products[i].Name +",";
            }

            EventManager.Instance.Call<SpecialEvents.Analytics.ILastChanceAnalytics>(x =>
            {
                // Every registered ILastChanceAnalytics handler receives the prize list, the
                // seconds left from GetSecondsLeft, and 1 or 0 for an automatic open.
                x.OnLastChanceOfferShowUp(prizeShowed, GetSecondsLeft(), autoOpen);
            });

        }
        
        #region Event

        protected override void OnStartEvent()
        {
            base.OnStartEvent();

            GoldOffer offer = GetCurrentOffer();
            _currentOfferId = offer.Id;
            
            // The redirect dialog holds a callback that shows the offer later. In GardenScene the
            // offer is shown at once.
            if (!GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
            {
                EventRedirectToScene data = new EventRedirectToScene(() => ShowOfferDialog(offer, true), false);
                string dialogMessage = Language.Get("Island.Event.Is.Not.Available.On.Scene", "Common");
                ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("RedirectToSceneDialog", null, data, dialogMessage);
            }
            else
            {
                ShowOfferDialog(offer, true);
            }
        }

        #endregion
    }
}
