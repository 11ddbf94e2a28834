using Assets.Scripts.Core;

/// <summary>
/// Asks the player once for feedback, on a return from a won level once the match-3 level set in
/// GameSettings (userFeedbackLevel; 0 = never) is reached. The save's feedback block remembers that it
/// was asked.
/// </summary>
public class UserFeedbackController : BaseGameUnit
{
    /// <summary>
    /// True when the feedback window was opened.
    /// </summary>
    public bool TryDisplayLevelFeedbackWindow()
    {
        UserFeedbackBlock block = StorageController.Instance.SavesData.UF;
        int level = ResourceManager.GetGameSettings().userFeedbackLevel;
        if (block.FeedbackRequested || level <= 0 || StorageController.Instance.Progress.Match3Level < level)
            return false;

        block.FeedbackRequested = true;
        StorageController.Instance.SaveAll();
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("UserFeedbackDialog");
        return true;
    }
}
