using Christmas2019;

/// <summary>
/// Gives an event's points modifier for amount seconds.
/// </summary>
public class ModificatorRewardSource : RewardSource
{
    public string eventId;

    public override void Give(int amount)
    {
        ChristmasEventItem eventItem = MonoSingleton<GameController>.Instance.SpecialEvents.GetSpecialItemById(eventId) as ChristmasEventItem;
        if (eventItem != null)
        {
            eventItem.ActivateModificator(amount);
        }
    }
}
