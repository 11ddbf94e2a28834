namespace Match3Engine
{
    public enum Side
    {
    }
}
