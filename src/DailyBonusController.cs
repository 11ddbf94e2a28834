using Assets.Scripts.Core;

/// <summary>
/// The daily bonus: each new calendar day (UTC) moves the save's day counter on by one, which makes
/// that day's reward available.
/// </summary>
public class DailyBonusController : BaseGameUnit, IUpdateableUnit
{
    public void Refresh()
    {
        DailyBonusBlock block = StorageController.Instance.SavesData.DailyBonusBlock;
        int now = DateTimeUtils.GetCurrentTime();
        if (DateTimeUtils.UnixTimeToDateTime(now).Date > DateTimeUtils.UnixTimeToDateTime(block.LastDateUpdated).Date)
        {
            block.DaysCounter++;
            block.LastDateUpdated = now;
            StorageController.Instance.SaveAll();
        }
    }

    /// <summary>
    /// A day that begins while the game runs brings its reward at once.
    /// </summary>
    public void Update()
    {
        Refresh();
    }
}
