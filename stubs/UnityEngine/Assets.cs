// Stand-in for Unity's art assets: a Sprite holds nothing to draw.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
