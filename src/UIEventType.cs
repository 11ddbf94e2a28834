/// <summary>
/// What happened, as told to the open windows and dialogs.
/// </summary>
public enum UIEventType
{
    ProgressLoaded,
    HeartsUpdated,
    QuestCompleted,
    Match3LevelUpdated,
    LevelEnd,
    UpdateFrendiesIcon,
    GameEventStarted,
    GameEventCompleted,
    AdsUpdated,
    CoinsUpdated
}
