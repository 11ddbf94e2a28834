using Assets.Scripts.Core;

/// <summary>
/// The bonus roulette; its free spins are kept in the save's roulette block.
/// </summary>
public class RouletteController : BaseGameUnit
{
    public const string NotificationKey = "Roulette";

    public Roulette GetRouletteById(string id)
    {
        return new Roulette(id);
    }

    /// <summary>
    /// One free spin more for the wheel, saved and shown on the icon's badge.
    /// </summary>
    public void AddFreeSpin(string id, RewardSourceType sourceType)
    {
        StorageController.Instance.SavesData.Roulette.AddFreeSpin(id, sourceType);
        StorageController.Instance.SaveAll();
        NotifyIconUpdated();
    }

    /// <summary>
    /// Puts the number of free spins on the roulette icon's badge.
    /// </summary>
    public void NotifyIconUpdated()
    {
        GameController.Instance.UINotifications.SetCount(NotificationKey, StorageController.Instance.SavesData.Roulette.GetFreeSpinsCount());
    }
}
