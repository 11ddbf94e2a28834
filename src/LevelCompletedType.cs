/// <summary>
/// How a match-3 level ended, as the level end event reports it.
/// </summary>
public enum LevelCompletedType
{
    Completed,
    Failed,
    QuitToMenu
}
