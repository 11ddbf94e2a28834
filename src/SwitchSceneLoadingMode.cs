/// <summary>
/// A loading mode that gives BaseLoadingMode the text key LoadingScreen.SwitchScene.
/// </summary>
public class SwitchSceneLoadingMode : BaseLoadingMode
{
    protected override string TextKey
    {
        get { return "LoadingScreen.SwitchScene"; }
    }
}
