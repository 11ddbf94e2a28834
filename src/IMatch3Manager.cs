/// <summary>
/// The progress of one match-3 mode.
/// </summary>
public interface IMatch3Manager
{
    int GetMatch3Level();

    /// <summary>
    /// True when a level of this mode was started and not finished (for example the app closed).
    /// </summary>
    bool IsMatch3LevelWasStarted();

    /// <summary>
    /// Counts the unfinished level as lost.
    /// </summary>
    void LoseMatch3Level(string reason);

    /// <summary>
    /// Opens the start window of the mode's current level, at once or in the dialog queue.
    /// </summary>
    void ShowStartWindow(bool immediately, System.Action<BaseDialog> onClose);
}
