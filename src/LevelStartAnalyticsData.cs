using System.Collections.Generic;
using Match3Engine;

/// <summary>
/// What the level start event reports besides the level id.
/// </summary>
public class LevelStartAnalyticsData
{
    public Dictionary<BoosterType, int> boostUsage;
    public string challengeId;
    public Match3Type match3Type;
}
