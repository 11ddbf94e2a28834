public class ContentManager
{
}
