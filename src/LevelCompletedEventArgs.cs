/// <summary>
/// Event arguments for a level result: level type, id and completion flag.
/// </summary>
public class LevelCompletedEventArgs : GameEventArgs
{
    public Match3LevelType type;

    public int id;

    public bool isCompleted;
}
