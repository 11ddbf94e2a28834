using UnityEngine;

namespace M3Creator
{
    /// <summary>
    /// The in-game level editor: a field of cells of fieldSize, made when first asked for.
    /// </summary>
    public class M3CreatorController : MonoSingleton<M3CreatorController>
    {
        public Vector2Int fieldSize = new Vector2Int(9, 9);

        private Cell[,] _cells;

        public Cell[,] GetField()
        {
            if (_cells == null)
            {
                _cells = new Cell[fieldSize.x, fieldSize.y];
                for (int x = 0; x < fieldSize.x; x++)
                {
                    for (int y = 0; y < fieldSize.y; y++)
                    {
                        _cells[x, y] = new GameObject("Cell_" + x + "x" + y).AddComponent<Cell>();
                        _cells[x, y].transform.SetParent(transform, false);
                    }
                }
            }
            return _cells;
        }

        public Vector2Int GetFieldSize()
        {
            return fieldSize;
        }
    }
}
