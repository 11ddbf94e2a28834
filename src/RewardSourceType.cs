/// <summary>
/// Where a reward came from; Default for any source without its own bookkeeping.
/// </summary>
public enum RewardSourceType
{
    Default,
    Purchase,
    Tournament
}
