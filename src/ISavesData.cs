/// <summary>
/// A save block that restores the game from itself after load and refreshes itself from the game
/// before a save.
/// </summary>
public interface ISavesData
{
}
