public class UISceneLoadingScreen
{
}
