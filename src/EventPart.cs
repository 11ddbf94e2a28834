public class EventPart
{
}
