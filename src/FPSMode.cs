/// <summary>
/// Frame rate presets, chosen from the graphics quality.
/// </summary>
public enum FPSMode
{
    Low,
    Medium,
    High,
    MaxPossible
}
