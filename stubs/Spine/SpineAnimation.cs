// Stand-in for spine-unity's SpineAnimation inspector attribute (the editor offers a skeleton's animation names for the string; no effect at run time).
namespace Spine.Unity
{
    public class SpineAnimation : UnityEngine.PropertyAttribute
    {
    }
}
