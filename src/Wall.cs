public class Wall
{
}
