/// <summary>
/// Booster ids, saved as ints (BoostsV3SaveItem.Type) and given by the level data and the HUD.
/// </summary>
public enum BoosterType
{
}
