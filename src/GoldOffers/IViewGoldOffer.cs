using System;
using System.Collections.Generic;
using TriggerOffers;

namespace GoldOffers
{
    /// <summary>
    /// An offer's window: one view root a product, its timer, closing.
    /// </summary>
    public interface IViewGoldOffer
    {
        /// <summary>
        /// Raised each time the window has closed.
        /// </summary>
        event Action<IViewGoldOffer> OnCloseButtonClickEvent;

        IViewTimer Timer { get; }

        ViewTimerUpdater TimerUpdater { get; }

        IViewGoldOfferProductRoot[] GetViewProducts(List<IGoldOfferProduct> products);

        void CloseView();
    }
}
