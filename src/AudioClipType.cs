/// <summary>
/// The game's UI sounds.
/// </summary>
public enum AudioClipType
{
    DefaultClick
}
