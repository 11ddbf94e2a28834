using System;
using System.Collections.Generic;

/// <summary>
/// A set of rewards given together.
/// </summary>
[Serializable]
public class SimpleRewardPack
{
    public List<RewardSourceDto> RewardSources = new List<RewardSourceDto>();
}
