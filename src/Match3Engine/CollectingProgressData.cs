namespace Match3Engine
{
    public class CollectingProgressData
    {
    }
}
