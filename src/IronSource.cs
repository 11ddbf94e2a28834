public class IronSource
{
}
