// Stand-in for UnityEngine.SpriteRenderer: keeps its colour (rendering has no effect).
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }
}
