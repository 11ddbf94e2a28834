namespace Match3Engine
{
    /// <summary>
    /// A direction from a slot; 0 is no direction, and 2 (Bottom) is the default gravity side.
    /// </summary>
    public enum Side
    {
        Null = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
        TopLeft = 5,
        TopRight = 6,
        BottomLeft = 7,
        BottomRight = 8
    }
}
