using UnityEngine;

namespace CharacterSystem
{
    /// <summary>
    /// A character's animation state: the bool parameter (pose) currently set, kept in the save.
    /// </summary>
    public class CharacterAnimController : MonoBehaviour
    {
        public string boolParameter = string.Empty;

        public string GetCurrentBoolParameter()
        {
            return boolParameter;
        }
    }
}
