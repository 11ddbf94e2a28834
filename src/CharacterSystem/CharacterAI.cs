using UnityEngine;

namespace CharacterSystem
{
    /// <summary>
    /// A character's idle behaviour, switched on or off and kept in the save.
    /// </summary>
    public class CharacterAI : MonoBehaviour
    {
        public bool IsEnabledInSave;
    }
}
