using System;

/// <summary>
/// A set of rewards given together.
/// </summary>
[Serializable]
public class SimpleRewardPack
{
}
