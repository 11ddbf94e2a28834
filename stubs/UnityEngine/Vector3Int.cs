// Stand-in for UnityEngine.Vector3Int.
namespace UnityEngine
{
    public struct Vector3Int
    {
        public int x, y, z;

        public Vector3Int(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3Int one
        {
            get { return new Vector3Int(1, 1, 1); }
        }

        public static implicit operator Vector3(Vector3Int v)
        {
            return new Vector3(v.x, v.y, v.z);
        }
    }
}
