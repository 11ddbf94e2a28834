public class SwitchSceneLoadingMode : BaseLoadingMode
{
}
