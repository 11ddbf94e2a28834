/*
 * Analytics callbacks for the VD event: start, FUE, prizes by tier, X2 activation with end time
 * and source, and elite pass show and purchase.
 */
using SpecialEvents.DataProviding;

namespace SpecialEvents.Analytics
{
    public interface IVDAnalytics : IEventHandler
    {
        void OnVDStart();

        void OnVDFUE();
        
        void OnVDPrize(string tier, string prize, string prizeType, int levelIdEvent);

        void OnVDX2Activate(int x2EndTime, int levelIdEvent, string sourceId);

        void OnVDElitePassShow(int isAuto);

        void OnVDElitePassPurchase(string price, string status);
    }
}
