/// <summary>
/// What a GameEventArgs raised to the game units is about.
/// </summary>
public enum GameEventType
{
    ProgressLoaded,
    QuestCompleted,
    LevelCompleted
}
