using UnityEngine;

namespace CharacterSystem
{
    /// <summary>
    /// A garden character. It registers itself with GameController.Characters when it appears and
    /// finds its movement, idle AI and animation parts on its object.
    /// </summary>
    public class BaseCharacter : MonoBehaviour, ICachedCharacter
    {
        public string characterName;

        public string currentSkin;

        /// <summary>
        /// The character is never written to the save (its entry is dropped).
        /// </summary>
        public bool IgnoreSave;

        /// <summary>
        /// A pet, shown only while the player owns it.
        /// </summary>
        public bool isPet;

        public CharacterMovement MovementController { get; private set; }

        public CharacterAI CharacterAI { get; private set; }

        public CharacterAnimController AnimController { get; private set; }

        public bool IsDisabledOnScene
        {
            get { return !gameObject.activeSelf; }
        }

        protected virtual void Awake()
        {
            MovementController = GetComponent<CharacterMovement>();
            CharacterAI = GetComponent<CharacterAI>();
            AnimController = GetComponent<CharacterAnimController>();
            if (GameController.HasInstance && GameController.Instance.Characters != null)
            {
                GameController.Instance.Characters.AddCharacter(this);
            }
        }

        public string GetCharacterName()
        {
            return characterName;
        }

        public string GetPrefabName()
        {
            return gameObject.name;
        }

        public string GetCurrentCharacterSkin()
        {
            return currentSkin;
        }

        public bool IsIdleEnabled()
        {
            return CharacterAI != null && CharacterAI.IsEnabledInSave;
        }

        public Vector3 GetPosition()
        {
            return transform.position;
        }

        public Quaternion GetRotation()
        {
            return transform.rotation;
        }

        public string GetAnimBoolParam()
        {
            return AnimController ? AnimController.GetCurrentBoolParameter() : string.Empty;
        }
    }
}
