using UnityEngine;
using UnityEngine.UI;

namespace M3Creator
{
    /// <summary>
    /// The level editor's root (the "m3creator" bundle prefab, opened from the debug panel);
    /// closeB is its close button. It edits a field of cells of fieldSize, made when first asked for.
    /// </summary>
    public class M3CreatorController : MonoSingleton<M3CreatorController>
    {
        public Button closeB;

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
