using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// Level data for one thing placed on a slot; it builds that thing when the board is made.
    /// </summary>
    public abstract class BaseElementData : ScriptableObject
    {
        /// <summary>
        /// Takes the values this data keeps from a level cell (ElementDataTools); none by default.
        /// </summary>
        public virtual void SetData(Match3Level.CellData cell)
        {
        }

        /// <summary>
        /// Builds the element on parent; null when the data only configures the slot.
        /// </summary>
        public abstract MonoBehaviour GenerateNewElement(Element parentElement);

        /// <summary>
        /// One-based colour of the chip this data places, -1 for a cell left without a chip, 0
        /// when it places none (a random berry goes there).
        /// </summary>
        public virtual int GetChipGenerationId()
        {
            return 0;
        }
    }
}
