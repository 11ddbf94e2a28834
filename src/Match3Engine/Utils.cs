using System.Collections.Generic;

namespace Match3Engine
{
    public static class Utils
    {
        /// <summary>
        /// Grid offset {dx, dy} of each Side, keyed by the Side's int value.
        /// </summary>
        public static readonly Dictionary<int, int[]> DirMap = new Dictionary<int, int[]>
        {
            {(int)Side.Top, new[] {0, 1}},
            {(int)Side.Bottom, new[] {0, -1}},
            {(int)Side.Left, new[] {-1, 0}},
            {(int)Side.Right, new[] {1, 0}},
            {(int)Side.TopLeft, new[] {-1, 1}},
            {(int)Side.TopRight, new[] {1, 1}},
            {(int)Side.BottomLeft, new[] {-1, -1}},
            {(int)Side.BottomRight, new[] {1, -1}}
        };

        /// <summary>
        /// The four straight sides, the ones a match, a swap or a wall can use.
        /// </summary>
        public static readonly Side[] Straight = {Side.Top, Side.Bottom, Side.Left, Side.Right};

        public static Side Opposite(Side side)
        {
            if (side == Side.Null)
            {
                return Side.Null;
            }
            int[] d = DirMap[(int)side];
            foreach (KeyValuePair<int, int[]> pair in DirMap)
            {
                if (pair.Value[0] == -d[0] && pair.Value[1] == -d[1])
                {
                    return (Side)pair.Key;
                }
            }
            return Side.Null;
        }
    }
}
