/// <summary>
/// Loading mode that gives BaseLoadingMode the level-loading text key for its screen.
/// </summary>
public class Match3LoadingMode : BaseLoadingMode
{
    protected override string TextKey
    {
        get { return "LoadingScreen.LoadingLevel"; }
    }
}
