namespace Match3Engine
{
    public class Utils
    {
    }
}
