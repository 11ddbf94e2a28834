namespace Game.Analytics
{
    /// <summary>
    /// EventManager handler told of each currency movement.
    /// </summary>
    public interface IProductMovementAnalytics
    {
        void TrackCurrencyMovement(CrossCurrency currency, int amount, ProductMovementSource source);
    }
}
