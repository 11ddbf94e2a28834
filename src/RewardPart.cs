using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The rewards of an event's match-3 levels: the levels that give one, and the last level whose
/// reward was given.
/// </summary>
public class RewardPart : EventPart
{
    public List<int> rewardLevels = new List<int>();
    public int LastLevelGift;

    /// <summary>
    /// The event's last rewarded level, 0 when it has none.
    /// </summary>
    public int GetLastEventLevel()
    {
        return rewardLevels.Count > 0 ? rewardLevels.Max() : 0;
    }
}
