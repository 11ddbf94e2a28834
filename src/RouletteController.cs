using Assets.Scripts.Core;

/// <summary>
/// The bonus roulette; its free spins are kept in the save's roulette block.
/// </summary>
public class RouletteController : BaseGameUnit
{
    public const string NotificationKey = "Roulette";

    /// <summary>
    /// Puts the number of free spins on the roulette icon's badge.
    /// </summary>
    public void NotifyIconUpdated()
    {
        GameController.Instance.UINotifications.SetCount(NotificationKey, StorageController.Instance.SavesData.Roulette.GetFreeSpinsCount());
    }
}
