namespace Assets.Scripts.Server
{
    public class Server
    {
    }
}
