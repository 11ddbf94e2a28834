// Stand-in for UnityEngine.Texture2D: a size and a format, no pixels are kept.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public int width { get; internal set; }
        public int height { get; internal set; }
        public TextureFormat format { get; internal set; }
    }
}
