public class LogManager
{
}
