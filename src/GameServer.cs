public class GameServer
{
}
