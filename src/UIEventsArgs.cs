public class UIEventsArgs
{
}
