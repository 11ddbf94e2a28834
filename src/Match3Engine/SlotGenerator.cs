namespace Match3Engine
{
    public class SlotGenerator
    {
    }
}
