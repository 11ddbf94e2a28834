/// <summary>
/// How reward elements fly: along a curve (rewards to their counter) or straight (a points text).
/// </summary>
public enum FlyingElementAnimType
{
    BezierCurve,
    tPointsAdded,
    M3ArcWithScale
}
