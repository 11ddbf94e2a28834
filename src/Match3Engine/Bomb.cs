namespace Match3Engine
{
    public class Bomb : Match3Engine.Chip
    {
    }
}
