/*
 * A Unity asset that lists currency entries, each with a sprite, a start value and an effect, and
 * looks them up by currency type or by the enum's name.
 */
namespace Assets.Scripts.Core.Currency
{
    using UnityEngine;

    [CreateAssetMenu(menuName = "Settings/Currency Settings")]
    public class CurrencySettings : ScriptableObject
    {
        [System.Serializable]
        public struct CurrencySettingsItem
        {
            public SoftCurrencyType type;
            public AssetBundleSprite sprite;
            public int startValue;
            public GameObject effect;
        }
        
        public System.Collections.Generic.List<CurrencySettingsItem> availableCurrency = new System.Collections.Generic.List<CurrencySettingsItem>();
        public System.Collections.Generic.List<CurrencySettingsItem> additionalCurrency = new System.Collections.Generic.List<CurrencySettingsItem>();

        public bool HasItem(SoftCurrencyType type)
        {
            // List.Find returns a default struct when nothing matches, and its sprite is null, so
            // a missing type and an entry without a sprite both give false.
            return availableCurrency.Find(x => x.type == type).sprite != null;
        }

        public CurrencySettingsItem Find(SoftCurrencyType type)
        {
            return availableCurrency.Find(x => x.type == type);
        }

        public CurrencySettingsItem Find(string type)
        {
            // Matches only the enum member's exact, case-sensitive name.
            return availableCurrency.Find(x => x.type.ToString() == type);
        }
        
        public Sprite FindSprite(SoftCurrencyType type)
        {
            return additionalCurrency.Find(x => x.type == type).sprite.GetSource();
        }

        public GameObject FindEffect(SoftCurrencyType type)
        {
            GameObject effect = availableCurrency.Find(x => x.type == type).effect;

            // Falls back to additionalCurrency when the main entry is missing or has no effect;
            // Unity's null check also treats destroyed objects as null.
            if (effect == null)
            {
                effect = additionalCurrency.Find(x => x.type == type).effect;
            }

            return effect;
        }
    }
}
