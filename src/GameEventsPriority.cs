/// <summary>
/// Order of the garden events in GameEventsQueue: a higher priority runs first.
/// </summary>
public enum GameEventsPriority
{
    Normal,
    Highest
}
