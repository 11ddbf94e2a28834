namespace TriggerOffers
{
    /// <summary>
    /// Shows the time an offer has left.
    /// </summary>
    public interface IViewTimer
    {
        void SetSecondsLeft(int seconds);
    }
}
