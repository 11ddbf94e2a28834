/*
 * Analytics callbacks for event start and for each prize with its event level.
 */
namespace SpecialEvents.Analytics
{
	public interface IPatrickAnalytics : IEventHandler
	{
		void OnEventStarted();

		void OnPrizeReceived(string prizeId, int eventLevelId);
	}
}
