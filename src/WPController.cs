/// <summary>
/// The garden's waypoint unit: GameController creates it among the units and it takes the unit
/// hooks of BaseGameUnit (the built files call nothing else on it).
/// </summary>
public class WPController : BaseGameUnit
{
}
