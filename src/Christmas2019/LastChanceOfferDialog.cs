/*
 * A gold offer dialog view that the gold offer controller drives through IViewGoldOffer. It
 * exposes its timer and timer updater to that interface and creates one product root under a
 * layout parent for each product it is given. It also keeps a coins label in step with the
 * player's coin balance. Closing goes through the explicit CloseView; when the window closes, it
 * removes its own close handler and raises OnCloseButtonClickEvent.
 */
namespace Christmas2019
{
    using System;
    using System.Collections.Generic;
    using GoldOffers;
    using TriggerOffers;
    using UnityEngine;
    using TMPro;

    public class LastChanceOfferDialog : BaseDialog, IViewGoldOffer
    {
        public event Action<IViewGoldOffer> OnCloseButtonClickEvent;

        IViewTimer IViewGoldOffer.Timer { get { return _timer; } }
        ViewTimerUpdater IViewGoldOffer.TimerUpdater { get { return _timerUpdater; } }
        #region Editor Variables

        [SerializeField] private RectTransform   _viewProductRoot;
        [SerializeField] private ViewGoldOfferProductRoot _viewProductRootTemplate;
        [SerializeField] private ViewTimer               _timer;
        [SerializeField] private ViewTimerUpdater _timerUpdater;
        [SerializeField] private TMP_Text                _coinsCountTextElement;

        #endregion

        #region  public API

        /// <summary>
        /// Returns one new instance of the template per product, in product order; the products are
        /// only counted here, and an empty list yields an empty array.
        /// </summary>
        public IViewGoldOfferProductRoot[] GetViewProducts(List<IGoldOfferProduct> products)
        {
            var result = new IViewGoldOfferProductRoot[products.Count];

            for(int counter = 0; counter < result.Length; counter++)
            {
                var productRoot = Instantiate(_viewProductRootTemplate, _viewProductRoot);
                result[counter] = productRoot;
            }

            return result;
        }

        protected override void OnOpen(params object[] param)
        {
            base.OnOpen(param);

            UpdateCoinsCount(GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins));
            // Removed again in OnWindowCloseHandler, so reopening the dialog does not add the
            // listener twice.
            OnWindowClosed.AddListener(OnWindowCloseHandler);
        }

        public override void ReceiveUIEvents(UIEventsArgs args)
        {
            switch(args.eventType)
            {
                case UIEventType.CoinsUpdated:
                    // Expects CoinsUpdated events to carry UIEventsValueChangedArgs; other event
                    // types are ignored.
                    UpdateCoinsCount((args as UIEventsValueChangedArgs).NewValue);
                break;
            }
        }

        void IViewGoldOffer.CloseView()
        {
            base.Close();
        }

        #endregion

        #region  private API

        private void UpdateCoinsCount(int amount)
        {
            if(_coinsCountTextElement != null)
            {
                _coinsCountTextElement.text = amount.ToString();
            }
        }

        private void OnWindowCloseHandler()
        {
            OnWindowClosed.RemoveListener(OnWindowCloseHandler);
            // Notifies subscribers with this view as the argument.
            OnCloseButtonClickEvent.InvokeNullable(this);
        }
        #endregion
    }
}
