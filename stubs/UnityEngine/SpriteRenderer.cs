// Stand-in for UnityEngine.SpriteRenderer: keeps its sprite, colour and flip (rendering has no effect).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
    }
}
