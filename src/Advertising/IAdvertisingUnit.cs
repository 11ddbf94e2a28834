namespace Advertising
{
    /// <summary>
    /// An ad network's unit (one provider).
    /// </summary>
    public interface IAdvertisingUnit
    {
        bool Initialized { get; }
        string Name { get; }
        void Initialize();
        void Unitialize();
    }
}
