namespace Match3Engine.FUE
{
    /// <summary>
    /// A tutorial step of a match-3 level.
    /// </summary>
    public class FUEMechanic
    {
    }
}
