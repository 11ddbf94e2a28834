using Assets.Scripts.Core;
using Assets.Scripts.Quests;

/// <summary>
/// Keeps the shop lots' availability in step with the quests.
/// </summary>
public class MyShopController : BaseGameUnit
{
    public const string NotificationKey = "MyShop";

    /// <summary>
    /// Unlocks the lot and saves; with notify the shop icon's badge tells of it.
    /// </summary>
    public void UnlockElement(ShopElement element, bool notify)
    {
        element.Locked = false;
        element.Available = true;
        StorageController.Instance.SaveAll();
        if (notify)
        {
            GameController.Instance.UINotifications.SetCount(NotificationKey, GameController.Instance.UINotifications.GetCount(NotificationKey) + 1);
        }
    }

    public void UnlockLotSilent(string id)
    {
        UnlockElement(GameController.Instance.MagicBox.GetShopElementById(id), false);
    }

    public override void OnGameReset()
    {
        UpdateStatus();
    }

    /// <summary>
    /// A lot becomes available once its unlock quest is complete (or when it has none); an
    /// available lot stays so.
    /// </summary>
    public void UpdateStatus()
    {
        foreach (ShopElement element in GameController.Instance.MagicBox.GetAllShopElements())
        {
            if (!element.Available)
            {
                Quest quest = string.IsNullOrEmpty(element.UnlockQuest) ? null : QuestSystem.Instance.GetQuestByName(element.UnlockQuest);
                element.Available = string.IsNullOrEmpty(element.UnlockQuest) || (quest != null && quest.Status == Quest.State.Complete);
            }
        }
    }
}
