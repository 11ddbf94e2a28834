/// <summary>
/// Names the two sides, right and left, for placing a bubble.
/// </summary>
public enum BubblePlacement
{
    Right,
    Left
}
