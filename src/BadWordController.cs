/// <summary>
/// The bad-word filter's singleton, created once by GameController.InitBadFordFilter.
/// </summary>
public class BadWordController : MonoSingleton<BadWordController>
{
}
