using System;

/// <summary>
/// The timing of a reward flight: each element's flight time and the delay between elements.
/// </summary>
[Serializable]
public class RewardAnimSetting
{
    public float duration = 0.5f;
    public float delay = 0.1f;
}
