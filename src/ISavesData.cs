/// <summary>
/// A save block that restores the game from itself (ApplyData, after load) and refreshes itself
/// from the game (UpdateData, before a save).
/// </summary>
public interface ISavesData
{
    void ApplyData();

    void UpdateData();
}
