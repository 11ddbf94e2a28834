using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// A visual effect: it plays where it is spawned and is gone after its lifetime.
    /// </summary>
    public class EffectBase : MonoBehaviour
    {
        public float lifeTime = 1f;

        /// <summary>
        /// A prefab (outside the scene) plays as a copy; an effect already made, as a pooled one,
        /// plays itself.
        /// </summary>
        public EffectBase Spawn(Transform parent, Vector3 position)
        {
            EffectBase effect = transform.parent == null && !gameObject.activeInHierarchy ? Instantiate(this) : this;
            effect.transform.SetParent(parent, true);
            effect.transform.position = position;
            effect.gameObject.SetActive(true);
            Destroy(effect.gameObject, lifeTime);
            return effect;
        }
    }
}
