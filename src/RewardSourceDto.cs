using System;

/// <summary>
/// A reward of a pack: amount of what the source gives.
/// </summary>
[Serializable]
public class RewardSourceDto
{
    public RewardSource source;
    public int amount;
}
