public class EventManager
{
}
