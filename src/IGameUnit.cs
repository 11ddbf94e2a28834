/// <summary>
/// A part of the game that GameController resets when it is added and tells of every game event.
/// </summary>
public interface IGameUnit
{
    void OnGameReset();

    void OnGameEvent(GameEventArgs args);
}
