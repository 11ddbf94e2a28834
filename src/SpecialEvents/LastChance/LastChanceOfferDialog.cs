/*
 * Dialog view for the last-chance offer, implementing IViewGoldOffer so GoldOfferController can
 * drive it. It exposes its timer, clones one product root under _viewProductRoot for each
 * requested product, and keeps a coin label updated on open and on CoinsUpdated UI events. When
 * the window closes, it raises OnCloseButtonClickEvent once for that opening.
 */
using System;
using System.Collections.Generic;
using GoldOffers;
using TMPro;
using TriggerOffers;
using UnityEngine;
using UnityEngine.UI;

namespace SpecialEvents.LastChance
{
    public class LastChanceOfferDialog : BaseDialog, IViewGoldOffer
    {
        [SerializeField] private RectTransform _viewProductRoot;
        
        [SerializeField] private ViewGoldOfferProductRoot _viewProductRootTemplate;
        
        [SerializeField] private ViewTimer _timer;
        [SerializeField] private ViewTimerUpdater _timerUpdater;

        [SerializeField] private TMP_Text _coinsCountTextElement;

        public event Action<IViewGoldOffer> OnCloseButtonClickEvent;
        
        IViewTimer IViewGoldOffer.Timer => _timer;
        ViewTimerUpdater IViewGoldOffer.TimerUpdater => _timerUpdater;
        
        public IViewGoldOfferProductRoot[] GetViewProducts(List<IGoldOfferProduct> products)
        {
            IViewGoldOfferProductRoot[] viewProducts = new IViewGoldOfferProductRoot[products.Count];

            // Makes one clone per product in list order, so root i matches products[i] for the
            // view builder. The products themselves are not read here.
            for (int i = 0; i < viewProducts.Length; i++)
            {
                ViewGoldOfferProductRoot viewGoldOfferProduct = Instantiate(_viewProductRootTemplate, _viewProductRoot);
                
               
                viewProducts[i] = viewGoldOfferProduct;
            }

            return viewProducts;
        }

        protected override void OnOpen(params object[] param)
        {
            base.OnOpen(param);
            UpdateCoinsCount(GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins));
            // The listener is added on every open and removed in its handler, so each opening
            // produces exactly one close notification.
            OnWindowClosed.AddListener(OnWindowCloseHandler);
        }

        public override void ReceiveUIEvents(UIEventsArgs args)
        {
            switch (args.eventType)
            {
                case UIEventType.CoinsUpdated:
                    // Assumes that CoinsUpdated events carry UIEventsValueChangedArgs. Any other
                    // argument type would make the cast throw.
                    UpdateCoinsCount(((UIEventsValueChangedArgs)args).NewValue);
                    break;
            }
        }

        /// <summary>
        /// The controller closes the dialog through the interface, which leads to
        /// OnWindowCloseHandler.
        /// </summary>
        void IViewGoldOffer.CloseView()
        {
            Close();
        }
        
        private void UpdateCoinsCount(int amount)
        {
            // The coin label is optional, and a prefab without one simply skips the update.
            if (_coinsCountTextElement != null)
                _coinsCountTextElement.text = amount.ToString();
        }

        private void OnWindowCloseHandler()
        {
            OnWindowClosed.RemoveListener(OnWindowCloseHandler);
            OnCloseButtonClickEvent?.Invoke(this);
        }
    }
}
