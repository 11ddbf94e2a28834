public class SceneVariantComponent : UnityEngine.Object
{
}
