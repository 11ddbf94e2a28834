/// <summary>
/// Chooses between the default and the bubble style of a reward detail view.
/// </summary>
public enum DetailRewardViewType
{
    DEFAULT,
    BUBBLE
}
