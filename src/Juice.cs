public class Juice
{
}
