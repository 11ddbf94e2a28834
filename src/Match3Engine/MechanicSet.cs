using System;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// The assets of one match-3 mechanic: its effects by name (a set with no art has none), the item
    /// and what flies off when it is collected. A set kept on the prefab of its item has that prefab
    /// for its item.
    /// </summary>
    public class MechanicSet : MonoBehaviour
    {
        [Serializable]
        public class Effect
        {
            public string name;
            public EffectBase prefab;
        }

        public Effect[] effects = new Effect[0];

        public GameObject collectPrefab;

        public GameObject itemPrefab
        {
            get { return gameObject; }
        }

        /// <summary>
        /// The named effect's prefab, null when the set has no such effect of type T.
        /// </summary>
        public T GetEffect<T>(string effectName) where T : EffectBase
        {
            Effect effect = Array.Find(effects, e => e.name == effectName);
            return effect != null ? effect.prefab as T : null;
        }

        public void PlayEffect<T>(string effectName, Vector3 position) where T : EffectBase
        {
            T effect = GetEffect<T>(effectName);
            if (effect)
            {
                effect.Spawn(null, position);
            }
        }
    }
}
