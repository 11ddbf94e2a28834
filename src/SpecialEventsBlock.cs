public class SpecialEventsBlock
{
}
