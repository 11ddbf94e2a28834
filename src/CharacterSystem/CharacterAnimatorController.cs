using UnityEngine;

namespace CharacterSystem
{
    /// <summary>
    /// Sits on a character's animator. When an animation ends the character leaves its pose: the
    /// pose's bool parameter (kept by the character's CharacterAnimController) is cleared on the
    /// animator, and the character is back to idle.
    /// </summary>
    public class CharacterAnimatorController : MonoBehaviour
    {
        public void AnimationEnd()
        {
            CharacterAnimController character = GetComponentInParent<CharacterAnimController>();
            if (character == null || string.IsNullOrEmpty(character.boolParameter))
            {
                return;
            }
            GetComponent<Animator>().SetBool(character.boolParameter, false);
            character.boolParameter = string.Empty;
        }
    }
}
