namespace Logic
{
    /// <summary>
    /// The game's logic namespace, which FueUtils.cs imports; none of its types is used by the built files.
    /// </summary>
    internal static class LogicNamespace
    {
    }
}
