namespace Match3Engine
{
    public class Berry : Match3Engine.Chip
    {
    }
}
