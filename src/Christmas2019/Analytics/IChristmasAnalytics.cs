namespace Christmas2019.Analytics
{
    /// <summary>
    /// The Christmas event's analytics hooks.
    /// </summary>
    public interface IChristmasAnalytics : IEventHandler
    {
        /// <summary>
        /// The event tutorial reached its last stage.
        /// </summary>
        void OnChristmasFUE();

        void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd, int isAuto);
    }
}
