using Match3Engine;

/// <summary>
/// Told about a level's life for analytics: its logic, start, finish and result, or the player quitting it.
/// </summary>
public interface IMatch3LevelAnalyticsHandler
{
    void OnLevelLogicInit(LevelLogic levelLogic);

    void OnLevelStart();

    void OnLevelFinish();

    void OnLevelSuccess(LevelFinishData lfd);

    void OnLevelFail();

    void OnLevelQuit();
}
