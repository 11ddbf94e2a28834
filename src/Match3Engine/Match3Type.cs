namespace Match3Engine
{
    public enum Match3Type
    {
    }
}
