/// <summary>
/// How a UI part shows or hides.
/// </summary>
public enum UIAnimationMode
{
    Default
}
