namespace SimpleLib
{
    /// <summary>
    /// The game's helper library namespace, which FueUtils.cs imports; none of its types is used by the built files.
    /// </summary>
    internal static class SimpleLibNamespace
    {
    }
}
