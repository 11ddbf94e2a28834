// Stand-in for UnityEngine.Rect.
namespace UnityEngine
{
    public struct Rect
    {
        /// <summary>
        /// Only width is kept in this stub, unlike Unity's Rect, which also stores x, y and height.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
        }

        public float width { get; set; }
    }
}
