using System.Collections.Generic;
using SpecialEvents.Analytics;
using TriggerOffers;

namespace GoldOffers
{
    /// <summary>
    /// Shows an offer in its window: the products its builder makes, the event's time left. A purchase is
    /// reported, and the window closes once the offer has nothing left to buy; closing removes the product views.
    /// </summary>
    public class GoldOfferController
    {
        private readonly GoldOffer _offer;
        private readonly IViewGoldOffer _view;
        private readonly TriggerOfferEvent<GoldOfferEventDto> _event;
        private readonly IGoldOfferViewBuilder _builder;
        private List<GoldOfferProductController> _products;

        public GoldOfferController(GoldOffer offer, IViewGoldOffer view, TriggerOfferEvent<GoldOfferEventDto> offerEvent, IGoldOfferViewBuilder builder)
        {
            _offer = offer;
            _view = view;
            _event = offerEvent;
            _builder = builder;
        }

        public void ShowView()
        {
            _products = _builder.Construct();
            foreach (GoldOfferProductController product in _products)
            {
                product.OnPurchased += OnPurchased;
            }
            _view.TimerUpdater.StartUpdate(_view.Timer, _event.GetSecondsLeft);
            _view.OnCloseButtonClickEvent += OnViewClosed;
        }

        private void OnPurchased(IGoldOfferProduct product)
        {
            EventManager.Instance.Call<ILastChanceAnalytics>(x => x.OnLastChanceOfferPurchase(product.Name, _event.GetSecondsLeft(), (int)product.Purchase.CurrencyAmount()));
            if (!_offer.Available())
            {
                _view.CloseView();
            }
        }

        private void OnViewClosed(IViewGoldOffer view)
        {
            view.OnCloseButtonClickEvent -= OnViewClosed;
            foreach (GoldOfferProductController product in _products)
            {
                product.Release();
            }
        }
    }
}
