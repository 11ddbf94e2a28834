namespace Christmas2019.Analytics
{
    /// <summary>
    /// The Christmas event's analytics hooks.
    /// </summary>
    public interface IChristmasAnalytics : IEventHandler
    {
        void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd, int isAuto);
    }
}
