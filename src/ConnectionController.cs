public class ConnectionController
{
}
