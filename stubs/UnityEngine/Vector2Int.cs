// Stand-in for UnityEngine.Vector2Int.
namespace UnityEngine
{
    public struct Vector2Int
    {
        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        // Fields, as Unity serializes them (JsonUtility reads "x" and "y").
        public int x;
        public int y;
    }
}
