public class HUDPvPController : HUDController
{
}
