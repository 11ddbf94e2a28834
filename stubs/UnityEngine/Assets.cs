// Stand-in for Unity's art assets: textures and sprites hold nothing to draw.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }
}
