using UnityEngine;

namespace CharacterSystem
{
    /// <summary>
    /// A character's walking part.
    /// </summary>
    public class CharacterMovement : MonoBehaviour
    {
        /// <summary>
        /// The character is removed once it reaches its destination.
        /// </summary>
        public bool IsDeleteAfterMove;
    }
}
