// Stand-in for Unity's art assets: textures and sprites hold nothing to draw.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }
}
