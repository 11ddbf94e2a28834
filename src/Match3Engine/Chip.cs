namespace Match3Engine
{
    public class Chip : Match3Engine.Core.Element
    {
    }
}
