/*
 * Enumerates collection lock reasons; None is the first value, zero.
 */
namespace Collections
{
    public enum LockedReason
    {
        None,

        AutoReward,

        DailyBonus,

        ChestCondition,

        IncompleteQuests,
    }
}
