/// <summary>
/// The part of a special event that puts its icon on the game screen (UISpecialEventIcon); the icon acts on
/// the part's event.
/// </summary>
public class IconPart : EventPart
{
}
