/// <summary>
/// The HUD of a PvP match.
/// </summary>
public class HUDPvPController : HUDController
{
}
