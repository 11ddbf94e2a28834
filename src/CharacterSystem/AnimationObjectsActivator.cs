using System.Collections.Generic;
using UnityEngine;

namespace CharacterSystem
{
    /// <summary>
    /// The props a character's animations show and hide (a watering can, a hat), found by name.
    /// </summary>
    public class AnimationObjectsActivator : MonoBehaviour
    {
        public List<GameObject> AnimationObjects = new List<GameObject>();

        /// <summary>
        /// An unknown name changes nothing.
        /// </summary>
        public void SetActiveGameObject(string objectName, bool active)
        {
            GameObject animationObject = AnimationObjects.Find(x => x != null && x.name == objectName);
            if (animationObject != null)
            {
                animationObject.SetActive(active);
            }
        }
    }
}
