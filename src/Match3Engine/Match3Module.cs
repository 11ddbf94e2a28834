namespace Match3Engine
{
    public class Match3Module
    {
    }
}
