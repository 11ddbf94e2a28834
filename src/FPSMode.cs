/// <summary>
/// Frame-rate profile chosen from the graphics quality; see AppUtils.OnLocationStarted.
/// </summary>
public enum FPSMode
{
    Low,
    Medium,
    High,
    MaxPossible
}
