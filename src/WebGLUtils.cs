/// <summary>
/// Browser helpers for the WebGL build.
/// </summary>
public static class WebGLUtils
{
    /// <summary>
    /// Gives the page's focus back to the game canvas. Only a WebGL page has one; this build has
    /// none, so there is nothing to focus.
    /// </summary>
    public static void AppFocus()
    {
    }
}
