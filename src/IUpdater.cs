/// <summary>
/// Ticks the running session once a frame.
/// </summary>
public interface IUpdater
{
    void Update();
}
