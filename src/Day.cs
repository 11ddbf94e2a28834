public class Day
{
}
