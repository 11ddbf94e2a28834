/*
 * Condition that brings a shop lot in line with owned pets. If the lot is still locked but the
 * named pet is already cached in the character block for the chosen location, the lot is unlocked
 * and marked as skin applied. It sets its state to true after a single Update, whether or not
 * anything changed.
 */
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class FixPetPurchasedAction : ScConditionBase
    {
        public string PetName;
        public string lotId;

        public LocationOptions locationOption = LocationOptions.MainScene;

        public override void Update()
        {
            ShopElement item = GameController.Instance.MagicBox.GetShopElementById(lotId);
            if (item != null && item.Locked)
            {
                CharactersBlock collection = null;
                // Island reads the island character block; every other option, MainScene included,
                // reads the main one.
                switch (locationOption)
                {
                    case LocationOptions.Island:
                        collection = StorageController.Instance.SavesData.ICB;
                        break;
                    default:
                        collection = StorageController.Instance.SavesData.CB;
                        break;
                }

                var pet = collection == null ? null : collection.GetCharacterFromCache(PetName);
                if (pet != null)
                {
                    item.Locked = false;
                    item.skinApplied = true;
                }
            }
            _state = true;
        }
    }
}
