using Assets.Scripts.Core;

/// <summary>
/// The daily bonus: each new calendar day (UTC) moves the save's day counter on by one, which makes
/// that day's reward available.
/// </summary>
public class DailyBonusController : BaseGameUnit, IUpdateableUnit
{
    /// <summary>
    /// Today's place in the bonus days, zero-based: the counter counts today.
    /// </summary>
    public int CurrentDay
    {
        get { return StorageController.Instance.SavesData.DailyBonusBlock.DaysCounter - 1; }
    }

    /// <summary>
    /// Seconds until the calendar day (UTC) after the last update begins and Refresh opens the next
    /// day; negative once that day has begun.
    /// </summary>
    public int GetNextRewardTimeLeft()
    {
        System.DateTime next = DateTimeUtils.UnixTimeToDateTime(StorageController.Instance.SavesData.DailyBonusBlock.LastDateUpdated).Date.AddDays(1);
        return (int)new System.DateTimeOffset(next).ToUnixTimeSeconds() - DateTimeUtils.GetCurrentTime();
    }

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
