namespace Match3Engine
{
    public class Slot : Match3Engine.Core.Element
    {
    }
}
