public class PNController : IGameUnit
{
}
