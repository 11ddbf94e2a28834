/*
 * Analytics callbacks for a last-chance offer being shown and bought, each reporting time to end.
 */
using SpecialEvents.DataProviding;

namespace SpecialEvents.Analytics
{
    public interface ILastChanceAnalytics : IEventHandler
    {
        void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd, int isAuto);

        void OnLastChanceOfferPurchase(string prize, int timeToEnd, int price);
    }
}
