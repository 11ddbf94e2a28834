namespace Advertising
{
    /// <summary>
    /// An ad network's unit (one provider).
    /// </summary>
    public interface IAdvertisingUnit
    {
    }
}
