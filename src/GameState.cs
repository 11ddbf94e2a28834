/// <summary>
/// Where the player is: the garden location or a match-3 level.
/// </summary>
public enum GameState
{
    Location,
    Match3
}
