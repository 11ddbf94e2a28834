/// <summary>
/// The part of an event that gives it an icon on the game screen (UISpecialEventIcon).
/// </summary>
public class IconPart : EventPart
{
    public string iconPrefab;
}
