public class SceneModule
{
}
