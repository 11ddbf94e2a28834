namespace Christmas2019.Analytics
{
    public interface IChristmasAnalytics
    {
        /// <summary>
        /// The event tutorial reached its last stage.
        /// </summary>
        void OnChristmasFUE();
    }
}
