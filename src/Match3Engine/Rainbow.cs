namespace Match3Engine
{
    public class Rainbow : Match3Engine.Chip
    {
    }
}
